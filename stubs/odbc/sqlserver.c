/*
 * Stand-in for Microsoft's "SQL SERVER" ODBC driver: only what unixODBC needs to run
 * SQLBrowseConnect, which lists the SQL Servers that answer an SQL Server Browser request
 * (SSRP, UDP 1434) sent to the address its odbcinst.ini entry names (Server = ...).
 * Connecting to a server is not offered.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <sys/select.h>
#include <sys/socket.h>
#include <sql.h>
#include <sqlext.h>
#include <odbcinst.h>

SQLRETURN SQL_API SQLAllocHandle(SQLSMALLINT Type, SQLHANDLE Input, SQLHANDLE *Output)
{
	*Output = calloc(1, 16);
	return *Output ? SQL_SUCCESS : SQL_ERROR;
}

SQLRETURN SQL_API SQLFreeHandle(SQLSMALLINT Type, SQLHANDLE Handle)
{
	free(Handle);
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetEnvAttr(SQLHENV Env, SQLINTEGER Attribute, SQLPOINTER Value, SQLINTEGER Length)
{
	return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLDisconnect(SQLHDBC Connection)
{
	return SQL_SUCCESS;
}

/* Appends the servers of one SSRP reply ("ServerName;A;InstanceName;B;...;;" per instance). */
static void AddServers(char *Reply, char *List, size_t Size)
{
	char *Server = NULL, *Instance, *Token, *Next = Reply;
	while ((Token = strsep(&Next, ";")) != NULL && Next != NULL)
	{
		if (strcmp(Token, "ServerName") == 0)
			Server = strsep(&Next, ";");
		else if (strcmp(Token, "InstanceName") == 0 && Server != NULL && (Instance = strsep(&Next, ";")) != NULL)
		{
			size_t Used = strlen(List);
			int Named = strcmp(Instance, "MSSQLSERVER") != 0;
			snprintf(List + Used, Size - Used, "%s%s%s%s", Used ? "," : "", Server, Named ? "\\" : "", Named ? Instance : "");
			Server = NULL;
		}
	}
}

SQLRETURN SQL_API SQLBrowseConnect(SQLHDBC Connection, SQLCHAR *In, SQLSMALLINT InLength,
	SQLCHAR *Out, SQLSMALLINT OutMax, SQLSMALLINT *OutLength)
{
	char Address[64] = "", List[1024] = "", Reply[4096], Result[1200];
	struct sockaddr_in Browser = { 0 };
	unsigned char Request = 0x03;
	struct timeval Wait = { 1, 0 };
	fd_set Ready;
	int Socket, Length;

	SQLGetPrivateProfileString("SQL SERVER", "Server", "127.0.0.1", Address, sizeof(Address), "ODBCINST.INI");
	Browser.sin_family = AF_INET;
	Browser.sin_port = htons(1434);
	Socket = socket(AF_INET, SOCK_DGRAM, 0);
	if (Socket >= 0 && inet_pton(AF_INET, Address, &Browser.sin_addr) == 1
		&& sendto(Socket, &Request, 1, 0, (struct sockaddr *)&Browser, sizeof(Browser)) == 1)
	{
		for (;;)
		{
			FD_ZERO(&Ready);
			FD_SET(Socket, &Ready);
			if (select(Socket + 1, &Ready, NULL, NULL, &Wait) <= 0)
				break;
			Length = recv(Socket, Reply, sizeof(Reply) - 1, 0);
			if (Length > 3 && Reply[0] == 0x05)
			{
				Reply[Length] = '\0';
				AddServers(Reply + 3, List, sizeof(List));
			}
		}
	}
	if (Socket >= 0)
		close(Socket);
	Length = snprintf(Result, sizeof(Result), "SERVER:Server={%s};UID:Login ID=?;PWD:Password=?;*APP:AppName=?;*WSID:WorkStation ID=?", List);
	if (OutLength)
		*OutLength = Length;
	if (Out && OutMax > 0)
		snprintf((char *)Out, OutMax, "%s", Result);
	return SQL_NEED_DATA;
}
