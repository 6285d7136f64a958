// Stand-in for Microsoft SQL Server: one client connection, speaking TDS 7.4 without encryption.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	partial class Session
	{
		const int PacketSize = 4096;
		NetworkStream Net;
		MemoryStream Out = new MemoryStream();
		byte PacketId;
		string LoginDatabase;

		// The collation SQL_Latin1_General_CP1_CI_AS, of the server and of every character column.
		static readonly int[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

		public Session(NetworkStream Net)
		{
			this.Net = Net;
		}

		public void Run()
		{
			try
			{
				byte Type;
				bool Reset;
				byte[] Message;
				while ((Message = Receive(out Type, out Reset)) != null)
				{
					// The reset flag only reopens the login database here. SQL Server's reset also
					// clears the rest of the session's state, such as SET options and temporary
					// tables.
					if (Reset)
						Use(LoginDatabase);
					if (Type == 0x12)
						PreLogin();
					else if (Type == 0x10)
					{
						if (!LoginAck(Message))
						{
							Send();
							return;
						}
					}
					else if (Type == 0x01)
						Batch(Message);
					else if (Type == 0x03)
						Rpc(Message);
					else
						Done(0xFD, Type == 0x06 ? 0x20 : 0, 0, 0);
					Send();
				}
			}
			catch (IOException)
			{
			}
			finally
			{
				if (Db != null)
					Db.Dispose();
				Net.Close();
			}
		}

		byte[] Receive(out byte Type, out bool Reset)
		{
			MemoryStream Message = new MemoryStream();
			byte[] Header = new byte[8];
			Type = 0;
			Reset = false;
			do
			{
				if (!ReadFully(Header))
					return null;
				Type = Header[0];
				Reset |= (Header[1] & 0x08) != 0;
				byte[] Body = new byte[(Header[2] << 8 | Header[3]) - 8];
				if (!ReadFully(Body))
					return null;
				Message.Write(Body, 0, Body.Length);
			}
			while ((Header[1] & 0x01) == 0);
			return Message.ToArray();
		}

		bool ReadFully(byte[] Buffer)
		{
			for (int Read = 0, Count; Read < Buffer.Length; Read += Count)
			{
				if ((Count = Net.Read(Buffer, Read, Buffer.Length - Read)) == 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Sends the tokens written so far as one tabular-result message, in packets.
		/// </summary>
		void Send()
		{
			byte[] Data = Out.ToArray();
			Out.SetLength(0);
			int At = 0;
			do
			{
				int Length = Math.Min(PacketSize - 8, Data.Length - At);
				bool Last = At + Length == Data.Length;
				byte[] Packet = new byte[8 + Length];
				Packet[0] = 0x04;
				Packet[1] = (byte)(Last ? 1 : 0);
				Packet[2] = (byte)(Packet.Length >> 8);
				Packet[3] = (byte)Packet.Length;
				Packet[6] = ++PacketId;
				Array.Copy(Data, At, Packet, 8, Length);
				Net.Write(Packet, 0, Packet.Length);
				At += Length;
			}
			while (At < Data.Length);
		}

		void PreLogin()
		{
			// VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off), then the terminator.
			Bytes(0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF);
			Bytes(14, 0, 0x03, 0xE8, 0, 0, 0x02, 0x00, 0x00);
		}

		static string LoginText(byte[] Message, int At)
		{
			int Offset = Message[At] | Message[At + 1] << 8;
			int Length = Message[At + 2] | Message[At + 3] << 8;
			return Encoding.Unicode.GetString(Message, Offset, Length * 2);
		}

		bool LoginAck(byte[] Message)
		{
			string User = LoginText(Message, 40);
			int Offset = Message[44] | Message[45] << 8;
			byte[] Secret = new byte[(Message[46] | Message[47] << 8) * 2];
			for (int i = 0; i < Secret.Length; i++)
			{
				int b = Message[Offset + i] ^ 0xA5;
				Secret[i] = (byte)(b << 4 | b >> 4);
			}
			// Only the one login and password from the command line are accepted, where SQL Server
			// checks its own logins.
			if (User != Program.Login || Encoding.Unicode.GetString(Secret) != Program.Password)
			{
				Error(18456, 14, "Login failed for user '" + User + "'.");
				Done(0xFD, 0x02, 0, 0);
				return false;
			}
			LoginDatabase = LoginText(Message, 68);
			if (LoginDatabase == "")
				LoginDatabase = "master";
			Use(LoginDatabase);
			// The collation, and the packet size.
			Bytes(0xE3, 8, 0, 7, 5);
			Bytes(Collation);
			Bytes(0);
			// The packet size is fixed at 4096 whatever the client's login asks for, where SQL
			// Server takes the size the client requests.
			EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
			string Name = "Microsoft SQL Server";
			Bytes(0xAD);
			Short(10 + Name.Length * 2);
			Bytes(1, 0x74, 0, 0, 0x04);
			ByteText(Name);
			Bytes(14, 0, 0x03, 0xE8);
			Done(0xFD, 0, 0, 0);
			return true;
		}

		void EnvChange(int Type, string New, string Old)
		{
			Bytes(0xE3);
			Short(3 + (New.Length + Old.Length) * 2);
			Bytes(Type);
			ByteText(New);
			ByteText(Old);
		}

		void Batch(byte[] Message)
		{
			int Headers = BitConverter.ToInt32(Message, 0);
			Execute(Encoding.Unicode.GetString(Message, Headers, Message.Length - Headers), new List<SqliteParameter>(), 0xFD);
			Done(0xFD, Failed ? 0x02 : 0, 0, 0);
		}

		/// <summary>
		/// Remote procedure calls: sp_executesql (procedure 10), its statement, its declarations
		/// and its parameters.
		/// </summary>
		void Rpc(byte[] Message)
		{
			int At = BitConverter.ToInt32(Message, 0);
			int NameLength = BitConverter.ToUInt16(Message, At);
			At += 2;
			string Procedure = NameLength == 0xFFFF ? "#" + BitConverter.ToUInt16(Message, At) : Encoding.Unicode.GetString(Message, At, NameLength * 2);
			At += NameLength == 0xFFFF ? 4 : NameLength * 2 + 2;
			List<SqliteParameter> Parameters = new List<SqliteParameter>();
			while (At < Message.Length)
			{
				string Name = Encoding.Unicode.GetString(Message, At + 1, Message[At] * 2);
				At += 2 + Message[At] * 2;
				Parameters.Add(new SqliteParameter(Name, ReadValue(Message, ref At)));
			}
			if (Procedure != "#10" && Procedure.ToLower() != "sp_executesql")
			{
				Error(2812, 16, "Could not find stored procedure '" + Procedure + "'.");
				Failed = true;
			}
			else
			{
				string Statement = (string)Parameters[0].Value;
				Parameters.RemoveRange(0, Math.Min(2, Parameters.Count));
				Execute(Statement, Parameters, 0xFF);
			}
			Bytes(0x79, 0, 0, 0, 0);
			Done(0xFE, Failed ? 0x02 : 0, 0, 0);
		}

		static object ReadValue(byte[] M, ref int At)
		{
			byte Type = M[At++];
			byte[] Data;
			if (Type == 0x26 || Type == 0x68 || Type == 0x6D)
			{
				int Length = M[At + 1];
				At += 2 + Length;
				if (Length == 0)
					return DBNull.Value;
				if (Type == 0x6D)
					return Length == 4 ? BitConverter.ToSingle(M, At - 4) : BitConverter.ToDouble(M, At - 8);
				long Value = 0;
				for (int i = Length - 1; i >= 0; i--)
					Value = Value << 8 | M[At - Length + i];
				return Length == 4 ? (int)Value : Length == 2 ? (short)Value : Value;
			}
			if (Type == 0x22 || Type == 0x23 || Type == 0x63)
			{
				At += Type == 0x22 ? 4 : 9;
				int Length = BitConverter.ToInt32(M, At);
				At += 4;
				Data = Length < 0 ? null : Slice(M, ref At, Length);
			}
			else
			{
				int Max = BitConverter.ToUInt16(M, At);
				At += Type == 0xA5 || Type == 0xAD ? 2 : 7;
				if (Max != 0xFFFF)
				{
					int Length = BitConverter.ToUInt16(M, At);
					At += 2;
					Data = Length == 0xFFFF ? null : Slice(M, ref At, Length);
				}
				else if (BitConverter.ToInt64(M, At) == -1)
				{
					At += 8;
					Data = null;
				}
				else
				{
					MemoryStream Chunks = new MemoryStream();
					At += 8;
					for (int Length; (Length = BitConverter.ToInt32(M, At)) != 0; )
					{
						At += 4;
						Chunks.Write(M, At, Length);
						At += Length;
					}
					At += 4;
					Data = Chunks.ToArray();
				}
			}
			if (Data == null)
				return DBNull.Value;
			if (Type == 0xE7 || Type == 0x63 || Type == 0xEF)
				return Encoding.Unicode.GetString(Data);
			if (Type == 0xA7 || Type == 0x23 || Type == 0xAF)
				return Encoding.GetEncoding(1252).GetString(Data);
			return Data;
		}

		static byte[] Slice(byte[] M, ref int At, int Length)
		{
			byte[] Data = new byte[Length];
			Array.Copy(M, At, Data, 0, Length);
			At += Length;
			return Data;
		}

		void Error(int Number, int Class, string Text)
		{
			Bytes(0xAA);
			Short(14 + Text.Length * 2);
			Int(Number);
			Bytes(1, Class);
			ShortText(Text);
			Bytes(0, 0);
			Int(1);
		}

		void Done(int Token, int Status, int Command, long Count)
		{
			Bytes(Token);
			Short(Status);
			Short(Command);
			Out.Write(BitConverter.GetBytes(Count), 0, 8);
		}

		void Bytes(params int[] Values)
		{
			foreach (int Value in Values)
				Out.WriteByte((byte)Value);
		}

		void Short(int Value)
		{
			Bytes(Value, Value >> 8);
		}

		void Int(int Value)
		{
			Out.Write(BitConverter.GetBytes(Value), 0, 4);
		}

		void ByteText(string Text)
		{
			Bytes(Text.Length);
			Out.Write(Encoding.Unicode.GetBytes(Text), 0, Text.Length * 2);
		}

		void ShortText(string Text)
		{
			Short(Text.Length);
			Out.Write(Encoding.Unicode.GetBytes(Text), 0, Text.Length * 2);
		}
	}
}
