using ProtoBuf;

/// <summary>
/// A charge: the client asks with storeID, the server answers with the order id and the price
/// in fen; the payment's result goes back with StoreChargeOK.
/// </summary>
[ProtoContract]
public class StoreChargeInfo
{
	[ProtoMember(1)]
	public int storeID;

	[ProtoMember(2)]
	public string cpOrderID = string.Empty;

	[ProtoMember(3)]
	public int singleRmbFen;

	[ProtoMember(4)]
	public string payResult = string.Empty;
}
