/* Stand-in for Windows' user32, for the two calls the project makes under Mono on Linux
 * (loaded as libUser32.so from beside the assemblies). */

/* The stand-in desktop has a window of every class asked for: QuickBooks is open. */
void *FindWindowA(const char *lpClassName, const char *lpWindowName)
{
    (void)lpClassName;
    (void)lpWindowName;
    return (void *)1;
}

/* No key is held. */
short GetAsyncKeyState(int vKey)
{
    (void)vKey;
    return 0;
}
