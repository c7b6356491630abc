using System;

namespace M2.Common.Android {
    
    
    /// <summary>
    ///  Class providing access to application resources.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.0.93")]
    public class Resource {
        
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public Resource() {
        }
        
        public class Attribute {
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public class String {
            
            // aapt resource value: 0x7F010000
            public static int app_name;

            // aapt resource value: 0x7F010001
            public static int hello;
            
            static String() {
                app_name = 2130771968;
                hello = 2130771969;
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String() {
            }
        }
    }
}
