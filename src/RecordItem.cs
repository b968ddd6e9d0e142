/*
 * Fills one record row: address and date text exactly as given, and the name after
 * GlobalUtil.subString with 3 and "***".
 */
using UnityEngine;
using Managers.ModuleData;
using CinderellaTools;

public class RecordItem : MonoBehaviour 
{
    public UILabel addressLabel;
    public UILabel nameLabel;
    public UILabel dateTimeLabel;

	public void updateItem(RecordItemInfo itemInfo)
	{
		addressLabel.text = itemInfo.address;
        nameLabel.text = GlobalUtil.subString(itemInfo.name, 3, "***");
        dateTimeLabel.text = itemInfo.dateTime;
	}
}
