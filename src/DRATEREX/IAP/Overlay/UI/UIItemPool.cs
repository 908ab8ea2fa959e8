/*
 * Reuses UI items by position. Entries 0 to the pulled count minus one are in use, and the rest
 * are free. When every item is in use, PullOut creates, initializes and adds a new one. For
 * example, with 3 items all pulled, the next call creates item index 3. RecycleAll recycles every
 * item and marks them all free again.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRATEREX.IAP.Overlay.UI
{
    public class UIItemPool
    {
        private readonly List<IUIItem> _uiItems;
        private readonly List<IUIItem> _uiItemsPulled;

        private readonly IUIItemInstantiator _itemInstantiator;

        public UIItemPool(IEnumerable<IUIItem> uiItems, IUIItemInstantiator itemInstantiator)
        {
            // Copied to a list so the pool can grow.
            _uiItems = uiItems.ToList();
            _uiItemsPulled = new List<IUIItem>(_uiItems.Count);

            _itemInstantiator = itemInstantiator;

            // Recycles the items passed in, so the pool starts with all of them free.
            RecycleAll();
        }

        public IUIItem PullOut()
        {
            if (_uiItemsPulled.Count == _uiItems.Count)
            {
                var newItem = _itemInstantiator.Instantiate();
                newItem.Initialize();
                _uiItems.Add(newItem);
            }

            var uiItem = _uiItems[_uiItemsPulled.Count];
            _uiItemsPulled.Add(uiItem);
            return uiItem;
        }

        public IEnumerable<IUIItem> InUse()
        {
            // Returns the internal list itself, so callers see later pulls and recycles.
            return _uiItemsPulled;
        }

        public IEnumerable<IUIItem> All()
        {
            return _uiItems;
        }

        public void RecycleAll()
        {
            foreach (var uiItem in _uiItems)
            {
                uiItem.Recycle();
            }
            
            _uiItemsPulled.Clear();
        }
    }
}
