/*
 * Keeps an ordered list of export replacement items in an ArrayList and hands them out as a typed
 * array. Adding an item object that is already in the list is ignored, and removing one that is
 * absent does nothing. The overloads that build a new item from strings append it every time.
 */
using System;
using log4net;

namespace bralemex.UserMgmt
{

	/// <summary>
	/// ExportReplacements
	/// </summary>
	public class GeoExportReplacements
    {
        protected static readonly ILog logger = log4net.LogManager.GetLogger(typeof(GeoExportReplacements));

        public void Add(GeoExportReplacementItem mReplacementItem)
        {
            // Duplicates are found by reference, because the item class defines no Equals of its
            // own; a separate item with identical strings is still added.
            if (!arrReplacementItems.Contains(mReplacementItem))
            {
                arrReplacementItems.Add(mReplacementItem);
            }
        }
		
		
		public void Add(String OriginalString, 
			String TargetString,
			GeoExportReplacementItem.GeoExportReplacementType ReplacementType,
			bool	  bReplaceSubststrings)
		{
			arrReplacementItems.Add(new GeoExportReplacementItem(OriginalString, TargetString, ReplacementType, bReplaceSubststrings));
		}

        public void Add(String OriginalString,
            String TargetString,
            GeoExportReplacementItem.GeoExportReplacementType ReplacementType)
        {
            arrReplacementItems.Add(new GeoExportReplacementItem(OriginalString, TargetString, ReplacementType));
        }
	
		
		public void Add(String OriginalString, String TargetString)
		{
			arrReplacementItems.Add(new GeoExportReplacementItem(OriginalString, TargetString));
		}
		
		
		public void Remove(GeoExportReplacementItem mReplacementItem)
		{
			if (arrReplacementItems.Contains(mReplacementItem))
			{
				arrReplacementItems.Remove(mReplacementItem);
			}
		}
		
       	public GeoExportReplacementItem[] Items
       	{
       		get 
       		{ 
     			// Builds a new array on each read, so changing the array leaves the list
     			// unchanged, though the array holds the same item objects.
     			return (GeoExportReplacementItem[])arrReplacementItems.ToArray(typeof(GeoExportReplacementItem));
       		}
       	}
		
		
		
       	/// <summary>
       	/// Starts with a capacity of 10 and grows as items are added.
       	/// </summary>
       	private System.Collections.ArrayList arrReplacementItems = new System.Collections.ArrayList(10);
	}
}
