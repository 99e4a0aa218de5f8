/* Stand-in for the headset's SDK: passes packets to the local service on TCP 127.0.0.1:9400, one JSON line each. */
#include <winsock2.h>
#include <windows.h>
#include <stdlib.h>

#define SERVICE_PORT 9400

/* The client's delegate has no calling-convention attribute, so it is marshalled as stdcall. */
typedef void (__stdcall *ReceiveCallback)(int *address, int *size);

static ReceiveCallback callback;
static SOCKET sock = INVALID_SOCKET;

/* Reads lines from the service and hands each one to the callback as a UTF-8 buffer. */
static DWORD WINAPI ReceiveThread(LPVOID param)
{
    SOCKET s = (SOCKET)param;
    int cap = 4096, len = 0, n;
    char *buf = malloc(cap);
    while (buf && (n = recv(s, buf + len, cap - len, 0)) > 0)
    {
        int start = 0, i;
        len += n;
        for (i = 0; i < len; i++)
        {
            if (buf[i] == '\n')
            {
                int address = (int)(INT_PTR)(buf + start), size = i - start;
                if (callback && size > 0)
                    callback(&address, &size);
                start = i + 1;
            }
        }
        /* Keep the unfinished line at the front, and grow when it fills the buffer. */
        memmove(buf, buf + start, len - start);
        len -= start;
        if (len == cap)
        {
            char *bigger = realloc(buf, cap * 2);
            if (!bigger)
                break;
            buf = bigger;
            cap *= 2;
        }
    }
    free(buf);
    return 0;
}

__declspec(dllexport) int __cdecl RALNOTRA_Init(void)
{
    WSADATA wsa;
    return WSAStartup(MAKEWORD(2, 2), &wsa) == 0;
}

__declspec(dllexport) int __cdecl RALNOTRA_Disconnect(const char *ip)
{
    if (sock != INVALID_SOCKET)
    {
        /* Closing the socket ends the receive thread. */
        closesocket(sock);
        sock = INVALID_SOCKET;
    }
    return 1;
}

__declspec(dllexport) int __cdecl RALNOTRA_Close(void)
{
    RALNOTRA_Disconnect(NULL);
    WSACleanup();
    return 1;
}

__declspec(dllexport) int __cdecl RALNOTRA_ConnectTo(const char *ip)
{
    struct sockaddr_in addr;
    HANDLE thread;
    if (sock != INVALID_SOCKET)
        return 1;
    sock = socket(AF_INET, SOCK_STREAM, IPPROTO_TCP);
    if (sock == INVALID_SOCKET)
        return 0;
    memset(&addr, 0, sizeof(addr));
    addr.sin_family = AF_INET;
    addr.sin_port = htons(SERVICE_PORT);
    addr.sin_addr.s_addr = inet_addr(ip);
    if (connect(sock, (struct sockaddr *)&addr, sizeof(addr)) != 0)
    {
        closesocket(sock);
        sock = INVALID_SOCKET;
        return 0;
    }
    thread = CreateThread(NULL, 0, ReceiveThread, (LPVOID)sock, 0, NULL);
    if (thread)
        CloseHandle(thread);
    return 1;
}

/* data is UTF-16; length -1 means null-terminated. Sent as one UTF-8 line. */
__declspec(dllexport) int __cdecl RALNOTRA_SendTo(const wchar_t *ip, const wchar_t *data, int length)
{
    int n, sent = 0, r;
    char *buf;
    if (sock == INVALID_SOCKET || !data)
        return 0;
    n = WideCharToMultiByte(CP_UTF8, 0, data, length, NULL, 0, NULL, NULL);
    buf = malloc(n + 1);
    if (!buf)
        return 0;
    WideCharToMultiByte(CP_UTF8, 0, data, length, buf, n, NULL, NULL);
    if (length == -1 && n > 0)
        n--; /* drop the terminating null */
    buf[n++] = '\n';
    while (sent < n && (r = send(sock, buf + sent, n - sent, 0)) > 0)
        sent += r;
    free(buf);
    return sent == n;
}

__declspec(dllexport) void __cdecl RALNOTRA_Receive(ReceiveCallback cb)
{
    callback = cb;
}
