/*
 * Shows a list of data objects as a grid inside an NGUI scroll view, and builds item objects only
 * for rows near the scrolled position. init copies the list, fills a row-by-column data grid plus
 * one empty holder per item, and places the holders in grid steps from the prefab's local
 * position. It then fills the holders near the top. A filled holder gets a pooled prefab child
 * named ITEM_NAME, and later passes find or recycle that child by that name. When a drag ends, the
 * top row is read from the panel's clip offset and the pass runs again.
 */
using UnityEngine;
using System;
using System.Collections;


public class AutoScrollViewTable : MonoBehaviour 
{
	/// <summary>
	/// createItem sets the row and column on this element, hands it the table's write-back
	/// callback, and passes the cell's data to updateData. By calling updateDataDelegate, a
	/// subclass stores changed data back in the grid, so a cell that is built again later shows the
	/// change.
	/// </summary>
	public abstract class AutoScrollViewTableElement : MonoBehaviour
	{
		public int RowIndex{get;set;}
		public int ColumnIndex{get;set;}
		public UpdateDataDelegate updateDataDelegate;
		public delegate void UpdateDataDelegate(int rowIndex, int columnIndex, object operatedData);

		public abstract void updateData(object originalData) ;
	}

	private ArrayList items;
	
	public UIPanel scrollViewPanel;
	public UIScrollView scrollView;
	public Vector2 offsetSizeValue;
	public int limitRowNum = 4;
	public int limitColumnNum = 3;
	/// <summary>
	/// Extra rows kept built above and below the visible rows, so small scrolls don't rebuild
	/// cells.
	/// </summary>
	public int offsetRowNumCreateOrDestory = 3;
	
	/// <summary>
	/// The data grid and the holder grid have the same shape, and a slot after the last item stays
	/// null in both.
	/// </summary>
	private object[,] tableData;
	private GameObject[,] tableItem;
	public GameObject itemPrefab;
	private string ITEM_NAME = "itemName";
	private int offsetRowIndex;

	void Start () 
	{		
		// The rows are refreshed only when a drag finishes, not while it is moving.
		scrollView.onDragFinished = updateTableItemUI;
	}
	
	public void init(ArrayList itemDatas) 
	{
		if(itemDatas == null || itemDatas.Count == 0)
		{
			return;
		}
		Destory();
		// A copy, so that Destory clears the table's list and not the caller's.
		items = new ArrayList(itemDatas);
		initTableData(items);
		tableItemLayout();
		updateTableItem(offsetRowIndex);
	}

	public void Destory()
	{
		if(items!=null)
		{
			items.Clear() ;
		}
		if(tableItem !=null)
		{
			for(int i=0;i<tableItem.GetLength(0);i++)
			{
				for(int j=0;j<tableItem.GetLength(1);j++)
				{
					if(tableItem[i,j]==null)
					{
						continue;
					}
					// Each built child is handed to the pool's Recycle before its holder is
					// destroyed.
					Transform tempItemTransform = tableItem[i,j].transform.FindChild(ITEM_NAME);
					if(tempItemTransform!=null)
					{
						tempItemTransform.gameObject.Recycle();
						tempItemTransform = null;
					}
					Destroy(tableItem[i,j]);
				}
			}
		}
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	private void initTableData(ArrayList items)
	{
		if(items == null || items.Count == 0)
		{
			return;
		}
		
		int count = items.Count;
		// For example, 7 items in 3 columns give 7 / 3 + 1 = 3 rows, and 6 items also give 3 rows,
		// with the last row empty.
		int rowCount = count / limitColumnNum + 1;
		tableData = new object[rowCount,limitColumnNum];
		tableItem = new GameObject[rowCount,limitColumnNum];
		
		for(int i=0;i<count;i++)
		{
			int rowIndex = i / limitColumnNum;
			int columnIndex = i % limitColumnNum;
			tableData[rowIndex,columnIndex] = items[i];
			tableItem[rowIndex,columnIndex] = NGUITools.AddChild(this.gameObject);
		}
	}
	
	private void tableItemLayout()
	{
		for(int i=0;i<tableItem.GetLength(0);i++)
		{
			for(int j=0;j<tableItem.GetLength(1);j++)
			{
				GameObject tempItemObj = tableItem[i,j];
				if(tempItemObj == null)
				{
					// Items fill the grid in order, so no holder follows the first empty slot and
					// the layout stops there.
					return;
				}
				
				float x = itemPrefab.transform.localPosition.x + offsetSizeValue.x * j;
				float y = itemPrefab.transform.localPosition.y - offsetSizeValue.y * i;
				
				tempItemObj.transform.localPosition = new Vector3(x, y, 0);
			}
		}
	}
	
	private void updateTableItemUI()
	{
		int offsetRowIndex = 0;
		if(scrollViewPanel!=null)
		{
			// Negating the clip offset y and dividing it by the row height gives the top row,
			// truncated. For example, -320 with a row height of 150 gives 2.13, which becomes row
			// 2.
			offsetRowIndex = (int)(-scrollViewPanel.clipOffset.y / offsetSizeValue.y);
		}
		
		
		updateTableItem(offsetRowIndex);
	}
	
	/// <summary>
	/// Cells whose 1-based row lies in the visible window, widened by offsetRowNumCreateOrDestory
	/// on each side, get an item if they lack one, and the others are recycled. For example,
	/// offsetRowNum 5, limitRowNum 4 and a buffer of 3 give rows 6 to 9 as the window, so rows 3 to
	/// 12 keep their items.
	/// </summary>
	public void updateTableItem(int offsetRowNum)
	{
		// Nothing to lay out before init has been given items.
		if(items == null)
		{
			return;
		}
		int count = items.Count;
		int rowCount = count / limitColumnNum + 1;		
		int startRowIndex = offsetRowNum + 1;
		int endRowIndex = startRowIndex + limitRowNum - 1;
		
		for(int i=0;i<rowCount;i++)
		{
			for(int j=0;j<limitColumnNum;j++)
			{
				// For example, with 3 columns, row 2 column 1 is item 2 * 3 + 2 = 8.
				int itemNumber = i * limitColumnNum + (j + 1);
				// This is the item's 1-based number, and passing the count ends the whole
				// update.
				if(itemNumber > count)
				{
					return;
				}
				
				if(i + 1 >= startRowIndex - offsetRowNumCreateOrDestory && i + 1 <= endRowIndex + offsetRowNumCreateOrDestory)
				{					
					if(tableItem[i,j]!=null)
					{
						Transform tempItemTransform = tableItem[i,j].transform.FindChild(ITEM_NAME);
						// A holder that already has its named child is left as it is, so repeated
						// passes don't stack items.
						if(tempItemTransform == null)
						{
							GameObject itemObj = createItem(tableData[i,j], i, j);
							if(itemObj!=null)
							{
                                AddChild(tableItem[i, j], itemObj);
								tempItemTransform = itemObj.transform;
							}
						}
					}
				}
				else 
				{
					if(tableItem[i,j]!=null)
					{
						Transform tempItemTransform = tableItem[i,j].transform.FindChild(ITEM_NAME);
						if(tempItemTransform!=null)
						{
							tempItemTransform.gameObject.Recycle();
							tempItemTransform = null;
						}
						Resources.UnloadUnusedAssets();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Null data and indexes beyond the grid's size are ignored.
	/// </summary>
	private void UpdateData(int rowIndex, int columnIndex, object data)
	{
		if(data == null || tableData == null || rowIndex >= tableData.GetLength(0) || columnIndex >= tableData.GetLength(1))
		{
			return;
		}
		tableData[rowIndex,columnIndex] = data;
	}
	
	/// <summary>
	/// This returns null for an empty cell, so nothing is added to its holder.
	/// </summary>
	private GameObject createItem(object data, int rowIndex, int columnIndex)
	{
		if(data == null)
		{
			return null;
		}
		
		GameObject itemObj = itemPrefab.Spawn();
		itemObj.name = ITEM_NAME;
		itemObj.SetActive(true);
		AutoScrollViewTableElement itemElement = itemObj.GetComponent<AutoScrollViewTableElement>();
		if(itemElement!=null)
		{
			itemElement.RowIndex = rowIndex;
			itemElement.ColumnIndex = columnIndex;
			itemElement.updateDataDelegate = UpdateData;
			itemElement.updateData(data);
		}
		
		return itemObj;
	}
	
	private GameObject AddChild (GameObject parent, GameObject go)
	{
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
