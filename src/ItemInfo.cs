/*
 * Holds one item's data, including its store product id and name, and formats most fields as a
 * single debug line.
 */
using System.Text;
using UnityEngine;

public class ItemInfo
{
    public int itemNo = 0;
    public ItemKind kind;
    public string iconKey = string.Empty;
    public long count1 = 0;
    public long count2 = 0;
    public long price = 0;
    public string productid = string.Empty;  //상점Item ProductID
    public string itemName = string.Empty;  //상점Item 이름
    public long bonusCount = 0;

    /// <summary>
    /// Prints the fields as "name : value" pairs separated by commas and ends with a newline;
    /// iconKey and itemName are left out of the output.
    /// </summary>
    public override string ToString()
    {
        StringBuilder buf = new StringBuilder();
        buf.AppendFormat("itemNo : {0}, ", itemNo);
        buf.AppendFormat("kind : {0}, ", kind);
        buf.AppendFormat("count1 : {0}, ", count1);
        buf.AppendFormat("count2 : {0}, ", count2);
        buf.AppendFormat("price : {0}, ", price);
        buf.AppendFormat("productId : {0}, ", productid);
        buf.AppendFormat("bonusCount : {0}\n", bonusCount);
        return buf.ToString();
    }
}
