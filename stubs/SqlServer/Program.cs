// Stand-in for Microsoft SQL Server: a small TDS (MS-TDS) server on one address and port that
// hands the SQL it receives to SQLite (Mono.Data.Sqlite), one file per database in a folder, and
// answers SQL Server Browser requests (SSRP, UDP 1434) with its name and port.
// Usage: SqlServer.exe ADDRESS LOGIN PASSWORD FOLDER [PORT]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
	public class Program
	{
		public static string Address, Login, Password, Folder;
		public static int Port = 1433;

		static void Main(string[] Args)
		{
			Address = Args[0];
			Login = Args[1];
			Password = Args[2];
			Folder = Args[3];
			if (Args.Length > 4)
				Port = int.Parse(Args[4]);
			Directory.CreateDirectory(Folder);
			TcpListener Listener = new TcpListener(IPAddress.Parse(Address), Port);
			Listener.Start();
			UdpClient Udp = new UdpClient(new IPEndPoint(IPAddress.Parse(Address), 1434));
			new Thread(() => Browser(Udp)) { IsBackground = true }.Start();
			Console.WriteLine("SQL Server stand-in on " + Address + ":" + Port + ", databases in " + Folder);
			while (true)
			{
				TcpClient Client = Listener.AcceptTcpClient();
				new Thread(() => new Session(Client.GetStream()).Run()) { IsBackground = true }.Start();
			}
		}

		/// <summary>
		/// SQL Server Browser: every request (broadcast, unicast or for an instance) is answered
		/// with the one default instance and its TCP port.
		/// </summary>
		static void Browser(UdpClient Udp)
		{
			while (true)
			{
				IPEndPoint From = null;
				byte[] Request = Udp.Receive(ref From);
				if (Request.Length == 0 || Request[0] < 2 || Request[0] > 4)
					continue;
				byte[] Text = Encoding.ASCII.GetBytes("ServerName;" + Address + ";InstanceName;MSSQLSERVER;IsClustered;No;Version;14.0.1000.169;tcp;" + Port + ";;");
				byte[] Reply = new byte[3 + Text.Length];
				Reply[0] = 5;
				Reply[1] = (byte)Text.Length;
				Reply[2] = (byte)(Text.Length >> 8);
				Text.CopyTo(Reply, 3);
				Udp.Send(Reply, Reply.Length, From);
			}
		}
	}
}
