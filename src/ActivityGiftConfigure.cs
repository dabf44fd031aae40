/// <summary>
/// One gift pack of the gift activity: the store product and what it gives, as an AssetStruct
/// string of "type|value#" entries.
/// </summary>
public class ActivityGiftConfigure
{
	public string ProdctId;

	public string Asset;
}
