// Stand-in for the maker's promo ad plug-in (an ad service, not rebuilt here): the request prints,
// and no promo ever arrives, so its callbacks on M_Telbetor come only from the host.
using System;

public static class TelbetorPromo
{
    public static void RequestTelbetorPromo() { Console.WriteLine("promo: requested"); }
}
