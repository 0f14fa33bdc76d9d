/*
 * Stores ToolbarItem objects in a list and adds lookups by index, by text and by either position
 * number. Remove, RemoveAt and Clear dispose each item they remove, while Add and Insert store
 * items as given.
 */
using System;


namespace VelmeTro.WinCE.QVGACompactGUI
{
	
	
	public class ToolbarItemCollection : System.Collections.CollectionBase
	{
		
		/// <summary>
		/// Pre-fills the list with iSize blank items. A size of zero or less leaves the list empty.
		/// </summary>
		public ToolbarItemCollection(int iSize)
		{
			int i = 0;

			if(iSize > 0)
			{
				for(i = 0; i < iSize; i++)
					Add(new ToolbarItem());
			}
		}

        public ToolbarItem Add(ToolbarItem value)
        {
            List.Add(value);
            return value as ToolbarItem;
        }


        public void AddRange(ToolbarItem[] values)
        {

            foreach(ToolbarItem button in values)
                Add(button);
        }

        public void Remove(ToolbarItem value)
        {
            // An item that is not in the list is ignored and not disposed.
            if(List.Contains(value))
            {
                List.Remove(value);
                value.Dispose();
            }
        }

		public void Clear()
		{
			// Removes from the front one item at a time, so each item goes through Remove and is
			// disposed.
			while (List.Count > 0)
				RemoveAt(0);
		}		
		
		public void RemoveAt(int nIndex)
		{
			// An index outside the list throws from the indexer before anything is removed.
			ToolbarItem item = this[nIndex];
			Remove(item);
		}
		
		
		public void Insert(int index, ToolbarItem value)
		{
			List.Insert(index, value);
		}


        public bool Contains(ToolbarItem value)
        {
            return List.Contains(value);
        }
        
        public ToolbarItem this[int index]
        {
            get    { return List[index] as ToolbarItem;  }
        }
        
		/// <summary>
		/// Returns the first item whose Text exactly equals the argument, or null if none does.
		/// </summary>
		public ToolbarItem this[string text]
		{
			get 
			{
				foreach(ToolbarItem item in List)
				{
					if(item.Text == text)
						return item; 
				}
				return null;
			}
		}

		public int IndexOf(ToolbarItem value)
		{
			return List.IndexOf (value);
		}

		public int FindPosition(int iPosition)
		{
			int index = -1;
			int i;
			int icount = 0;

			icount = List.Count;

			for(i = 0; i < icount; i++)
			{
				ToolbarItem item = (ToolbarItem)List[i];		
				if(item.Position == iPosition)
				{
					index = i;
					// Setting i to the count ends the loop, so the first matching index is
					// returned, or -1 when no item matches.
					i = icount;
				}
			}

			return index;
		}
		public int FindPosition2(int iPosition)
		{
			int index = -1;
			int i;
			int icount = 0;

			icount = List.Count;

			for(i = 0; i < icount; i++)
			{
				ToolbarItem item = (ToolbarItem)List[i];		
				if(item.Position2 == iPosition)
				{
					index = i;
					i = icount;
				}
			}

			return index;


		}


	}
}
