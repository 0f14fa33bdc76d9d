using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    #region ToolbarItem

    /// <summary>
    /// Provides a member of a ToolbarItemCollection object.
    /// </summary>
    public class ToolbarItem : IDisposable
    {
        /// <summary>
        /// User-defined data associated with the item.
        /// </summary>
        private object _tag;
        /// <summary>
        /// Stored only; nothing in the code shown reads this flag for drawing.
        /// </summary>
        private bool _bRGBLine;
        private String _sText = "";
        private int _iImageIndexStandard = -1;
        private int _iImageIndexSelected = -1;
        private int _iImageIndexDisabled = -1;
        /// <summary>
        /// -1 means no position was assigned; FindPosition matches -1 as well, so an unassigned
        /// item can be found that way.
        /// </summary>
        private int _iPos = -1;
        private int _iPos2 = -1;

        private int _iPanelImageIndex = -1;

        /// <summary>
        /// Initializes a new instance of the ToolbarItem class.
        /// </summary>
        public ToolbarItem()
        {
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            // Call Dispose() on the current instance 
            // (this method) and suppress finalization.
            GC.SuppressFinalize(this);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the user-defined data associated with the ToolbarItem.
        /// </summary>
        /// <value>A user-defined <b>ToolbarItem</b>.</value>
        public object Tag
        {
            get { return _tag; }
            set { this._tag = value; }
        }

        /// <summary>
        /// Gets or sets the user-defined position of the ToolbarItem.
        /// </summary>
        /// <value>User-defined Position as <b>int</b>.</value>
        public int Position
        {
            get { return _iPos; }
            set
            {
                _iPos = value;
            }
        }

        public int Position2
        {
            get { return _iPos2; }
            set
            {
                _iPos2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the text associated with ToolbarItem.
        /// </summary>
        /// <value>The text to display on the left panel of the ToolbarItem tool bar.</value>
        public string Text
        {
            get { return _sText; }
            set { _sText = value; }
        }

        /// <summary>
        /// Gets or sets the index of the bitmpas for Standard display
        /// </summary>
        /// <value>Image Index as <b>int</b>.</value>
        public int ImageIndex
        {
            get { return _iImageIndexStandard; }
            set { _iImageIndexStandard = value; }
        }

        /// <summary>
        /// Gets or sets the index of the bitmap for Selected display
        /// </summary>
        /// <value>Image Index as <b>int</b>.</value>
        public int ImageIndexSelected
        {
            get { return _iImageIndexSelected; }
            set { _iImageIndexSelected = value; }
        }

        /// <summary>
        /// Gets or sets the index of the bitmap for Disabled display
        /// </summary>
        /// <value>Image Index as <b>int</b>.</value>
        public int ImageIndexDisabled
        {
            get { return _iImageIndexDisabled; }
            set { _iImageIndexDisabled = value; }
        }

        /// <summary>
        /// Gets or sets the bool value for enabling the RGBline. If TRUE we use this, FALSE not
        /// </summary>
        /// <value>bool value for enabling the RGBLine</value>    
        public bool EnableRGBLine
        {
            set { _bRGBLine = value; }
            get { return _bRGBLine; }
        }

        /// <summary>
        /// Gets or sets the index of the bitmap for left panel display
        /// </summary>
        /// <value>Image Index as <b>int</b></value>
        public int PanelImageIndex
        {
            get { return _iPanelImageIndex; }
            set { _iPanelImageIndex = value; }
        }

        #endregion
    }
    #endregion

    #region ToolbarItemCollection

    /// <summary>
    /// Contains all ToolbarItem in the Toolbar.
    /// </summary>

    public class ToolbarItemCollection : CollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the ToolbarItemCollection class.
        /// </summary>
        public ToolbarItemCollection(int iSize)
        {
            // Zero or a negative size gives an empty collection rather than throwing.
            if (iSize > 0)
            {
                for (int i = 0; i < iSize; i++)
                {
                    // Pre-fills the list with blank items whose text is empty and whose image
                    // indexes and positions are all -1.
                    this.Add(new ToolbarItem());
                }
            }
        }

        public ToolbarItem Add(ToolbarItem value)
        {
            List.Add(value);
            return value;
        }
        /// <summary>
        /// A null array throws NullReferenceException; items are added in array order.
        /// </summary>
        public void AddRange(ToolbarItem[] values)
        {
            foreach (ToolbarItem value in values)
            {
                this.Add(value);
            }
        }

        /// <summary>
        /// Removal disposes the item, so callers must not reuse an item after removing it from the
        /// collection.
        /// </summary>
        public void Remove(ToolbarItem value)
        {
            if (List.Contains(value))
            {
                List.Remove(value);
                value.Dispose();             
            }
        }

        /// <summary>
        /// Goes through RemoveAt so that every item is disposed; the base class Clear would drop
        /// the items without disposing them.
        /// </summary>
        public void Clear()
        {
            while (List.Count > 0)
                RemoveAt(0);
        }

        /// <summary>
        /// An out-of-range index throws from the inner list before Remove is reached.
        /// </summary>
        public void RemoveAt(int nIndex)
        {
            ToolbarItem item = this[nIndex];
            Remove(item);
        }

        /// <summary>
        /// Unlike the constructor and Add, Insert accepts any ToolbarItem, and an item inserted
        /// twice appears twice in the list.
        /// </summary>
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
            get { return List[index] as ToolbarItem; }
        }

        /// <summary>
        /// The match is exact and case-sensitive, and the first match wins. Returns null when no
        /// item has this text.
        /// </summary>
        public ToolbarItem this[string text]
        {
            get
            {
                foreach (ToolbarItem item in this.List)
                {
                    if (item.Text == text)
                        return item;
                }

                return null;
            }
        }

        public int IndexOf(ToolbarItem value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Returns the list index of the first item whose Position equals iPosition, or -1. With
        /// positions 5, 7, 7, a search for 7 gives index 1.
        /// </summary>
        public int FindPosition(int iPosition)
        {
            int iFound = -1;
            int iIndex = 0;
            int iCount = 0;

            iCount = List.Count;
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                ToolbarItem Item = (ToolbarItem)List[iIndex];
                if (Item.Position == iPosition)
                {
                    iFound = iIndex;
                    // Forces the loop to end so that the first match is kept, not a later
                    // duplicate.
                    iIndex = iCount;
                }
            }
            return iFound;
        }

        /// <summary>
        /// Does the same as FindPosition, but compares against Position2.
        /// </summary>
        public int FindPosition2(int iPosition)
        {
            int iFound = -1;
            int iIndex = 0;
            int iCount = 0;

            iCount = List.Count;
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                ToolbarItem Item = (ToolbarItem)List[iIndex];
                if (Item.Position2 == iPosition)
                {
                    iFound = iIndex;
                    iIndex = iCount;
                }
            }
            return iFound;
        }

    }
    #endregion
}
