// Stand-in for the phone's Android calls (not Android): UnityPlayer's currentActivity runs what runOnUiThread is
// given at once; an AlertDialog$Builder keeps what it is set; show prints the dialog, and Press (the player's
// "dialog" command) presses one of its buttons, whose listener runs on a thread of its own, as on Android's UI thread.
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName).Invoke(this, args);
            return null;
        }
    }

    public class AndroidJavaObject
    {
        static AndroidJavaObject shown;
        readonly Dictionary<string, object[]> calls = new Dictionary<string, object[]>();

        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
            // Runs the runnable at once on the calling thread. Android does so only on its UI
            // thread and otherwise queues it there.
            if (methodName == "runOnUiThread")
            {
                ((AndroidJavaRunnable)args[0])();
            }
            else if (methodName == "show")
            {
                shown = this;
                Debug.Log("Dialog: " + calls["setMessage"][0] + " [" + calls["setPositiveButton"][0] + "] [" + calls["setNegativeButton"][0] + "]");
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls[methodName] = args;
            return (T)(object)this;
        }

        public static void Press(string button)
        {
            foreach (var kind in new[] { "setPositiveButton", "setNegativeButton" })
            {
                if (shown != null && (string)shown.calls[kind][0] == button)
                {
                    var dialog = shown;
                    shown = null;
                    var ui = new Thread(() => Engine.Run(() => ((AndroidJavaProxy)dialog.calls[kind][1]).Invoke("onClick", new object[] { dialog, kind == "setPositiveButton" ? -1 : -2 })));
                    ui.Start();
                    ui.Join();
                }
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject("android.app.Activity");
        }
    }
}
