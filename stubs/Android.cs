// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject). There is no
// device or Java here: it answers the calls that Common makes, as the device's activity and package
// manager would, from the game's own AndroidManifest.xml (Plugins/Android, copied beside the program).
using System;
using System.IO;
using System.Xml.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        private static readonly XElement manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Plugins", "Android", "AndroidManifest.xml"));

        public AndroidJavaObject(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public T Get<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName);
        }

        private static T Answer<T>(string member)
        {
            object value = member switch
            {
                "getPackageName" => (string)manifest.Attribute("package"),
                "getApplicationLabel" => (string)manifest.Element("application").Attribute(android + "label"),
                "versionName" => (string)manifest.Attribute(android + "versionName"),
                "currentActivity" or "getApplicationInfo" or "getPackageManager" or "getPackageInfo" => new AndroidJavaObject(member),
                _ => throw new NotSupportedException(member),
            };
            return (T)value;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
