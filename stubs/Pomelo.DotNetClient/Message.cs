// Library stand-in: Pomelo's Message type (src only names it in a using alias).
namespace Pomelo.DotNetClient
{
    public class Message
    {
    }
}
