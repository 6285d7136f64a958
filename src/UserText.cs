/*
 * Modal prompt dialog that returns one line of text: the caller sets UserPrompt before showing it,
 * Load copies that into the label, OK stores the box's text in UserData and Cancel sets it to
 * null, each closing the form through DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CodeDepotAddin
{
	public class UserText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbUserText;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		public string UserData;
		/// <summary>
		/// Read only in UserText_Load, so it must be set before the form is shown.
		/// </summary>
		public string UserPrompt;
		private System.Windows.Forms.Label lbUserPrompt;
		private System.ComponentModel.Container components = null;

		public UserText()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tbUserText = new System.Windows.Forms.TextBox();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.lbUserPrompt = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tbUserText
			// 
			this.tbUserText.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbUserText.Location = new System.Drawing.Point(8, 48);
			this.tbUserText.Name = "tbUserText";
			this.tbUserText.Size = new System.Drawing.Size(256, 20);
			this.tbUserText.TabIndex = 0;
			this.tbUserText.Text = "";
			// 
			// btOK
			// 
			this.btOK.Location = new System.Drawing.Point(8, 80);
			this.btOK.Name = "btOK";
			this.btOK.TabIndex = 1;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(192, 80);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// lbUserPrompt
			// 
			this.lbUserPrompt.Location = new System.Drawing.Point(8, 8);
			this.lbUserPrompt.Name = "lbUserPrompt";
			this.lbUserPrompt.Size = new System.Drawing.Size(256, 32);
			this.lbUserPrompt.TabIndex = 3;
			this.lbUserPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// UserText
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Silver;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(272, 110);
			this.Controls.Add(this.lbUserPrompt);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.tbUserText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "UserText";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UserText";
			this.Load += new System.EventHandler(this.UserText_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void btOK_Click(object sender, System.EventArgs e)
		{
			UserData = tbUserText.Text;
			// Assigning DialogResult closes the form when it is shown modally.
			DialogResult = DialogResult.OK;
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			UserData = null;
			DialogResult = DialogResult.Cancel;
		}

		private void UserText_Load(object sender, System.EventArgs e)
		{
			lbUserPrompt.Text = UserPrompt;
		}
	}
}
