// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject,
// AndroidJavaRunnable). There is no phone: the activity runs runOnUiThread's runnable at once and
// gives the package name from a setting; the cross-promotion class answers onBackPressed false and
// logs the static calls it is asked to make, such as showExitCP.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        /// <summary>What the activity answers to getPackageName.</summary>
        public static string packageName = "com.example.navalbattle";

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread")
                ((AndroidJavaRunnable)args[0])();
        }

        public T Call<T>(string methodName, params object[] args) => methodName == "getPackageName" ? (T)(object)packageName : default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string m_className;

        public AndroidJavaClass(string className) { m_className = className; }

        /// <summary>Every static field, such as currentActivity, is the activity.</summary>
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();

        /// <summary>No call is answered with anything but false or nothing.</summary>
        public T CallStatic<T>(string methodName, params object[] args) => default;

        public void CallStatic(string methodName, params object[] args) => Debug.Log(m_className + "." + methodName);
    }
}
