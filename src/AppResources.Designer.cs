namespace GoldMind {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GoldMind.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutGold {
            get {
                return ResourceManager.GetString("AboutGold", resourceCulture);
            }
        }
        
        public static string Carat {
            get {
                return ResourceManager.GetString("Carat", resourceCulture);
            }
        }
        
        public static string Currency {
            get {
                return ResourceManager.GetString("Currency", resourceCulture);
            }
        }
        
        public static string GoldPriceChange {
            get {
                return ResourceManager.GetString("GoldPriceChange", resourceCulture);
            }
        }
        
        public static string GoldPriceGram {
            get {
                return ResourceManager.GetString("GoldPriceGram", resourceCulture);
            }
        }
        
        public static string GoldPriceOz {
            get {
                return ResourceManager.GetString("GoldPriceOz", resourceCulture);
            }
        }
        
        public static string HowToBuy {
            get {
                return ResourceManager.GetString("HowToBuy", resourceCulture);
            }
        }
        
        public static string LastUpdate {
            get {
                return ResourceManager.GetString("LastUpdate", resourceCulture);
            }
        }
        
        public static string MyGoldPrice {
            get {
                return ResourceManager.GetString("MyGoldPrice", resourceCulture);
            }
        }
        
        public static string MyGoldWeight {
            get {
                return ResourceManager.GetString("MyGoldWeight", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        public static string Worth {
            get {
                return ResourceManager.GetString("Worth", resourceCulture);
            }
        }
    }
}
