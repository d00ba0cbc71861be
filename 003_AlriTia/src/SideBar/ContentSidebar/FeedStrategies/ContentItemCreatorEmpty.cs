/*
 * A do-nothing IContentItemCreator handed out as one lazily created shared instance. Load and
 * close calls return without effect. The control always reports hidden and ignores writes to that
 * flag. Placeholder text, height and direction keep their defaults (null, 0, false), since their
 * private setters are never called here.
 */
using System;
using AlriTia.Proxies;
using QuariVia.Drivers;
using QuariVia.Data;
using AlriTia.Extra;
using AlriTia.SideBar.ContentSidebar.FeedStrategies;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// Singleton
    /// </summary>
    public class ContentItemCreatorEmpty : IContentItemCreator
    {
        private static IContentItemCreator _instance;
        public static IContentItemCreator Instance
        {
            get
            {
                // The object is created on the first read, and every later read returns that same
                // object.
                if (_instance == null) _instance = new ContentItemCreatorEmpty();
                return _instance;
            }
        }
        
        /// <summary>
        /// A private constructor leaves Instance as the only way to get one.
        /// </summary>
        private ContentItemCreatorEmpty()
        {
        }
        public void LoadDataProvider(IQuameLiaCoreDataProvider currentElement)
        {
        }

        public void LoadUI() {}

        public bool ControlVisible { get { return false; } set { } }
        public event EventHandler Close;
        private string _placeHolderText;
        public string PlaceHolderText { get => _placeHolderText; private set => _placeHolderText = value; }
        private int _preferedHeight;
        public int PreferedHeight { get => _preferedHeight; private set => _preferedHeight = value; }

        public void DoClose()
        {
        }

        private bool _topDown;
        public bool TopDown { get => _topDown; private set => _topDown = value; }
    }
}
