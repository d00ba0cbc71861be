namespace LiveBox.Properties {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LiveBox.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static System.Drawing.Icon Allavel {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("Allavel", resourceCulture)));
            }
        }
        
        internal static string EX_MODULE_NAME {
            get {
                return ResourceManager.GetString("EX_MODULE_NAME", resourceCulture);
            }
        }
    }
}
