// Stand-in for the maker's protocol builder/parser (Nova.Equipment.Protocol.TGProtocol.TGProtocolParser):
// each builder makes the request for its register (at its AddressMapping address), each parser
// decodes what the matching read returns. Split over partial files by the parts that call them.
namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class TGProtocolParser
    {
    }
}
