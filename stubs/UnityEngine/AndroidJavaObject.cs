// Stand-in for the Android activity reached through AndroidJavaObject: there is no device,
// so its calls are accepted and answer nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }
}
