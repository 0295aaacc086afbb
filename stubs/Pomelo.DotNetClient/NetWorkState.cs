// Library stand-in: the Pomelo client's connection states (the names src compares).
namespace Pomelo.DotNetClient
{
    public enum NetWorkState
    {
        Closed,
        Connecting,
        Connected,
        Active,
        Overtime,
        Disconnected,
        Kick,
        KickByServer
    }
}
