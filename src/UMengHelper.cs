/*
 * Forwards analytics calls from C# to static methods of one Java class through Unity's Android
 * bridge. A lazily created singleton looks up that class once; if the lookup throws, the handle
 * stays null and every public method does nothing. Most event methods also pass the current
 * Android activity, read from UnityPlayer's static currentActivity field and released after each
 * call. Methods that take a dictionary first copy it into a new java.util.HashMap with raw JNI put
 * calls, then pass that map on. Level, payment, item and profile methods pass their arguments
 * straight through.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class UMengHelper
{
    /// <summary>
    /// Handle to the Java class. It is null when the lookup failed, which turns every method below
    /// into a no-op.
    /// </summary>
    private UnityEngine.AndroidJavaClass _helper;

    private UMengHelper()
    {
        try
        {
            // The listener instance is enabled before the class lookup, so it is turned on even
            // when the lookup then fails.
            NibiruListener.Instance.enabled = true;
            // AndroidJavaClass throws when the class cannot be found, for example outside an
            // Android player, so the catch below keeps the failure inside the constructor instead
            // of passing it to the caller.
            _helper = new AndroidJavaClass("com.ivysdk.umeng.UMengHelper");
            Debug.Log("UMengHelper : " + _helper);
        }
        catch (System.Exception e)
        {
            // Only the stack trace is logged, not the exception message.
            Debug.LogWarning(e.StackTrace);
            // Null is set explicitly so the null check in each method skips the Java call.
            _helper = null;
        }
    }

    private static UMengHelper _instance = null;
    /// <summary>
    /// Created on first access with no locking, so the first read is meant to come from a single
    /// thread such as Unity's main thread.
    /// </summary>
    public static UMengHelper Instance
    {
        get
        {
            if (_instance == null) 
            { 
                _instance = new UMengHelper();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The page methods pass only the name, without the activity that the event methods add.
    /// </summary>
    public void onPageEnd(string pageName)
    {
        if (_helper != null)
        {
            _helper.CallStatic("onPageEnd", pageName);
        }
    }

    public void onPageStart(string pageName)
    {
        if (_helper != null)
        {
            _helper.CallStatic("onPageStart", pageName);
        }
    }

    /// <summary>
    /// The activity is looked up again on each call, and both JNI references are released by the
    /// using blocks once the call returns.
    /// </summary>
    public void onEventBegin(string eventId)
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Arguments go in the order activity, eventId. CallStatic builds the Java
                // signature from their count and types.
                _helper.CallStatic("onEventBegin", ac, eventId);
            }
        }
    }

    public void onEventBegin(string eventId, string label)
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _helper.CallStatic("onEventBegin", ac, eventId, label);
            }
        }
    }

    public void onEventEnd(string eventId)
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _helper.CallStatic("onEventEnd", ac, eventId);
            }
        }
    }

    public void onEventEnd(string eventId, string label)
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _helper.CallStatic("onEventEnd", ac, eventId, label);
            }
        }
    }

    public void onEvent(string eventId)
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _helper.CallStatic("onEvent", ac, eventId);
            }
        }
    }

    /// <summary>
    /// Copies the map into a Java HashMap entry by entry before the call. An empty map gives an
    /// empty HashMap, and a null map throws in the foreach.
    /// </summary>
    public void onEvent(string eventId, Dictionary<string,string> map)
    {
        if (_helper != null)
        {
            using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap"))
            {
                // The put method ID is looked up once per call and reused for every entry. The
                // signature takes and returns Object, so String keys and values fit it.
                IntPtr methodID = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                // One array is reused for every entry. CreateJNIArgArray turns its two objects
                // into JNI values for each put.
                object[] args = new object[2];

                foreach (KeyValuePair<string, string> kvp in map)
                {
                    // Each key and value becomes a java.lang.String that is released right after
                    // its put, while the HashMap keeps its own reference, so the entry remains.
                    // For {"a":"1"} this is one put("a","1").
                    using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                    {
                        args[0] = k;
                        args[1] = v;

                        // The previous value returned by put is ignored. Duplicate keys cannot
                        // occur, because the source is a C# Dictionary.
                        AndroidJNI.CallObjectMethod(hashMap.GetRawObject(), methodID, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
                // The map is passed while still inside its using block, so its Java reference is
                // valid for the call.
                _helper.CallStatic("onEvent", ac, eventId, hashMap);
            }
        }
    }

    /// <summary>
    /// Builds the same map copy as the two-argument overload, with value appended as a Java int.
    /// </summary>
    public void onEvent(string eventId, Dictionary<string,string> map, int value)
    {
        if (_helper != null)
        {
            using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap"))
            {
                IntPtr methodID = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                object[] args = new object[2];

                foreach (KeyValuePair<string, string> kvp in map)
                {
                    using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                    {
                        args[0] = k;
                        args[1] = v;

                        AndroidJNI.CallObjectMethod(hashMap.GetRawObject(), methodID, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
                _helper.CallStatic("onEvent", ac, eventId, hashMap, value);
            }
        }
    }

    /// <summary>
    /// For two strings C# picks this overload; a Dictionary argument selects the map overload
    /// instead.
    /// </summary>
    public void onEvent(string eventId,string label)
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _helper.CallStatic("onEvent", ac, eventId, label);
            }
        }
    }

    
    /// <summary>
    /// Builds the HashMap as onEvent does, then passes activity, eventId, map and value in that
    /// order.
    /// </summary>
    public void onKVEventBegin(string eventId, Dictionary<string,string> map, int value)
    {
        if (_helper != null)
        {
            using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap"))
            {
                IntPtr methodID = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                object[] args = new object[2];

                foreach (KeyValuePair<string, string> kvp in map)
                {
                    using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                    {
                        args[0] = k;
                        args[1] = v;

                        AndroidJNI.CallObjectMethod(hashMap.GetRawObject(), methodID, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
                _helper.CallStatic("onKVEventBegin", ac, eventId, hashMap ,value);
            }
        }
    }

    /// <summary>
    /// The end call takes a label string, not the map given to onKVEventBegin.
    /// </summary>
    public void onKVEventEnd(string eventId, string label)
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _helper.CallStatic("onKVEventEnd", ac, eventId, label);
            }
        }
    }

    /// <summary>
    /// The Java method is called with no arguments.
    /// </summary>
    public void onKillProcess()
    {
        if (_helper != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _helper.CallStatic("onKillProcess");
            }
        }
    }

    public void setPlayerLevel(string level)
    {
        if (_helper != null)
        {
            _helper.CallStatic("setPlayerLevel", level);
        }
    }

    /// <summary>
    /// The id, age, gender and source values are passed through unchecked, with age and gender as
    /// Java ints.
    /// </summary>
    public void setPlayerInfo(string id, int age, int gender, string source)
    {
        if (_helper != null)
        {
            _helper.CallStatic("setPlayerInfo", id, age, gender, source);
        }
    }

    public void startLevel(string level)
    {
        if (_helper != null)
        {
            _helper.CallStatic("startLevel", level);
        }
    }

    public void failLevel(string level)
    {
        if (_helper != null)
        {
            _helper.CallStatic("failLevel", level);
        }
    }

    public void finishLevel(string level)
    {
        if (_helper != null)
        {
            _helper.CallStatic("finishLevel", level);
        }
    }

    /// <summary>
    /// The four pay overloads differ in parameter types, and CallStatic passes ints and doubles so
    /// that the Java signature matches. For example, pay(3, 10.0) picks this overload and calls
    /// pay(int, double).
    /// </summary>
    public void pay(int billingId, double coin)
    {
        if (_helper != null)
        {
            _helper.CallStatic("pay", billingId, coin);
        }
    }

    /// <summary>
    /// An int literal still reaches this overload. pay(5, 2.0, 1) has three arguments, so 5 widens
    /// to double and is sent as 5.0.
    /// </summary>
    public void pay(double money, double coin, int source)
    {
        if (_helper != null)
        {
            _helper.CallStatic("pay", money, coin, source);
        }
    }


    /// <summary>
    /// Told apart from the five-argument overload by argument count and by billingId being an int
    /// rather than a double money value.
    /// </summary>
    public void pay(int billingId, string item, int number, double price)
    {
        if (_helper != null)
        {
            _helper.CallStatic("pay", billingId, item, number, price);
        }
    }

    public void pay(double money, string item, int number, double price, int source)
    {
        if (_helper != null)
        {
            _helper.CallStatic("pay", money, item, number, price, source);
        }
    }

    /// <summary>
    /// buy and use share one shape: item name, count and unit price, passed through unchanged.
    /// </summary>
    public void buy(string item, int number, double price)
    {
        if (_helper != null)
        {
            _helper.CallStatic("buy", item, number, price);
        }
    }
    public void use(string item, int number, double price)
    {
        if (_helper != null)
        {
            _helper.CallStatic("use", item, number, price);
        }
    }

    /// <summary>
    /// The two bonus overloads are told apart by argument count: coins with a trigger, or an item
    /// with count and price.
    /// </summary>
    public void bonus(double coin, int trigger)
    {
        if (_helper != null)
        {
            _helper.CallStatic("bonus", coin, trigger);
        }
    }

    public void bonus(string item, int num, double price, int trigger)
    {
        if (_helper != null)
        {
            _helper.CallStatic("bonus", item, num, price, trigger);
        }
    }
     
    /// <summary>
    /// Sign-in and sign-off pass no activity.
    /// </summary>
    public void onProfileSignIn(string login)
    {
        if (_helper != null)
        {
            _helper.CallStatic("onProfileSignIn", login);
        }
    }

    public void onProfileSignOff()
    {
        if (_helper != null)
        {
            _helper.CallStatic("onProfileSignOff");
        }
    }
     
}
