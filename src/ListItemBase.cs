using UnityEngine;

namespace EnhancedUI
{
    /// <summary>
    /// Base of a row of an EnhancedScroller list. The scroller gives each row its Index and Data
    /// and then calls SetData; a row calls ItemSelected to raise the scroller's itemSelected.
    /// </summary>
    public class ListItemBase : MonoBehaviour
    {
        /// <summary>
        /// The scroller that made this row.
        /// </summary>
        public EnhancedScroller Scroller { get; set; }

        public int Index { get; set; }

        public object Data { get; set; }

        public virtual void SetData(object data)
        {
        }

        public void ItemSelected()
        {
            if (Scroller != null && Scroller.itemSelected != null)
            {
                Scroller.itemSelected(this);
            }
        }
    }
}
