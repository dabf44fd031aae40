/// <summary>
/// Where the server's record of a purchase order stands (BigDB table "PurchaseOrder", field "state").
/// </summary>
public enum ePURCHASE_ORDER_STATE
{
    UNPROCESSED = 0,
    PROCESSED = 1,
}
