/* Stand-in for Windows' wininet.dll under Mono (mapped by src/App.config): InternetGetConnectedState is true
   when a network interface other than loopback is up and running; flags gets INTERNET_CONNECTION_LAN (2). */
#include <ifaddrs.h>
#include <net/if.h>

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *a, *i;
    int up = 0;
    if (getifaddrs(&a) == 0) {
        for (i = a; i; i = i->ifa_next)
            if ((i->ifa_flags & IFF_UP) && (i->ifa_flags & IFF_RUNNING) && !(i->ifa_flags & IFF_LOOPBACK))
                up = 1;
        freeifaddrs(a);
    }
    if (flags)
        *flags = up ? 2 : 0;
    return up;
}
