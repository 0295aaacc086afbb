using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI
{
    /// <summary>
    /// A vertical list: one row a data element, cloned from the row template under
    /// listItemContainer and stacked itemHeight apart from the top. The template is ItemPrefab, or
    /// else the first child of listItemContainer that carries a ListItemBase (kept hidden).
    /// Refresh updates the rows in place and keeps the scroll position; Reload rebuilds them and
    /// scrolls to a position; Reset removes every row.
    /// </summary>
    public class EnhancedScroller : MonoBehaviour
    {
        public Transform listItemContainer;
        public GameObject ItemPrefab;
        public float spacing = 0f;

        public Action<ListItemBase> itemSelected;

        private readonly List<ListItemBase> _items = new List<ListItemBase>();
        private ListItemBase _template;
        private float _itemHeight;
        private float _scrollPosition;

        public List<ListItemBase> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Offset of the content from the top, in the container's units.
        /// </summary>
        public float ScrollPosition
        {
            get { return _scrollPosition; }
            set
            {
                _scrollPosition = Mathf.Max(0f, value);
                if (listItemContainer != null)
                {
                    Vector3 position = listItemContainer.localPosition;
                    listItemContainer.localPosition = new Vector3(position.x, _scrollPosition, position.z);
                }
            }
        }

        private Transform Container
        {
            get { return listItemContainer != null ? listItemContainer : transform; }
        }

        private ListItemBase Template
        {
            get
            {
                if (_template == null)
                {
                    if (ItemPrefab != null)
                    {
                        _template = ItemPrefab.GetComponent<ListItemBase>();
                    }
                    if (_template == null)
                    {
                        Transform container = Container;
                        for (int i = 0; i < container.childCount; i++)
                        {
                            ListItemBase item = container.GetChild(i).GetComponent<ListItemBase>();
                            if (item != null && !_items.Contains(item))
                            {
                                _template = item;
                                break;
                            }
                        }
                    }
                    if (_template != null && _template.transform.parent == Container)
                    {
                        _template.gameObject.SetActive(false);
                    }
                }
                return _template;
            }
        }

        public void Refresh(List<object> data, float itemHeight)
        {
            _itemHeight = itemHeight;
            if (data == null)
            {
                data = new List<object>();
            }
            if (Template == null && data.Count > 0)
            {
                Debug.LogError(string.Format("EnhancedScroller {0} has no row template", name));
                return;
            }
            while (_items.Count > data.Count)
            {
                RemoveLast();
            }
            while (_items.Count < data.Count)
            {
                GameObject row = Instantiate(Template.gameObject, Container, false);
                row.SetActive(true);
                ListItemBase item = row.GetComponent<ListItemBase>();
                item.Scroller = this;
                _items.Add(item);
            }
            for (int i = 0; i < data.Count; i++)
            {
                ListItemBase item = _items[i];
                Vector3 position = item.transform.localPosition;
                item.transform.localPosition = new Vector3(position.x, -i * (itemHeight + spacing), position.z);
                item.Index = i;
                item.Data = data[i];
                item.SetData(data[i]);
            }
        }

        public void Reload(List<object> data, float itemHeight, float scrollPosition = 0f)
        {
            Reset();
            Refresh(data, itemHeight);
            ScrollPosition = scrollPosition;
        }

        public void Reset()
        {
            while (_items.Count > 0)
            {
                RemoveLast();
            }
            ScrollPosition = 0f;
        }

        /// <summary>
        /// Scrolls so that row index is at the top; an index past the end shows the last row.
        /// </summary>
        public void JumpToIndex(int index)
        {
            int last = Mathf.Max(0, _items.Count - 1);
            ScrollPosition = Mathf.Clamp(index, 0, last) * (_itemHeight + spacing);
        }

        private void RemoveLast()
        {
            ListItemBase item = _items[_items.Count - 1];
            _items.RemoveAt(_items.Count - 1);
            if (item != null)
            {
                item.transform.SetParent(null, false);
                Destroy(item.gameObject);
            }
        }
    }
}
