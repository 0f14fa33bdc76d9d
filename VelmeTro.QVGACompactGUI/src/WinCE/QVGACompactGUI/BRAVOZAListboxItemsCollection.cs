/*
 * Holds list items, each pairing an integer ID with display text, in a list kept in insertion
 * order. The indexer checks bounds: reading outside the range returns null, and writing outside it
 * is ignored.
 */
using System;
using System.Collections.Generic;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZAListBoxItem
    {
        public string Text = "";
        public int ID = -1;

        public BRAVOZAListBoxItem()
        { }
        public BRAVOZAListBoxItem(int id, string sValue)
        {
            this.Text = sValue;
            this.ID = id;
        }

    }


    //<summary>Collection of listbox items</summary>
    public class BRAVOZAListBoxItemsCollection
    {

        private IList<BRAVOZAListBoxItem> _slItems;

        public BRAVOZAListBoxItemsCollection()
        {
            _slItems = new List<BRAVOZAListBoxItem>();
        }

        public int Count
        {
            get { return _slItems.Count; }
        }

        public BRAVOZAListBoxItem this[int idx]
        {
            set
            {
                if (idx >= 0 && idx < _slItems.Count)
                {
                    _slItems[idx] = value;
                }
            }
            get
            {
                if (idx < 0 || idx >= _slItems.Count)
                {
                    return null;
                }
                return _slItems[idx];
            }

        }
        /// <summary>
        /// IDs are not checked for uniqueness.
        /// </summary>
        public void Add(int id, string sValue)
        {
            BRAVOZAListBoxItem pItem = new BRAVOZAListBoxItem(id, sValue);
            _slItems.Add(pItem);
        }

        public void Clear()
        {
            _slItems.Clear();
        }

        /// <summary>
        /// Linear search that returns the position of the first item with the given ID, or -1 if
        /// none matches; with duplicate IDs the earliest one wins.
        /// </summary>
        public int FindIndexByID(int iID)
        {

            int i = 0;
            int x = 0;
            x = _slItems.Count;

            for (i = 0; i < x; i++)
            {
                if (this[i].ID == iID)
                {
                    return i;
                }
            }


            return -1;
        }


    }
}
