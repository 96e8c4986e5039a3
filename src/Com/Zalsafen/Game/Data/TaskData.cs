/*
 * Holds one task's id and progress. Parse reads them from a Hashtable under the keys id and val,
 * and ToLocalTable writes them back under the same keys; a null table leaves both fields
 * unchanged.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Data
{
	public class TaskData : BaseData
	{
		public int id;
		public int nTaskProgress;

		public TaskData()
		{
			
		}

		public void Parse(Hashtable table)
		{
			if(table == null)
				return;
			id = CommonUtils.GetVal<int>(table, "id");
			nTaskProgress = CommonUtils.GetVal<int>(table, "val");
		}

		public Hashtable ToLocalTable()
		{
			Hashtable table = new Hashtable();
			table["id"] = id;
			table["val"] = nTaskProgress;
			return table;
		}

	}
}
