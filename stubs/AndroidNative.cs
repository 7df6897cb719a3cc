// Stand-in for the Android Native plug-in (a device and its store): the singleton pattern,
// immersive mode (prints) and the package check, which answers "not installed" unless a test's
// own call has put the package into installedPackages.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _instance;
        public static T Instance
        {
            get
            {
                if (!_instance) _instance = (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
                return _instance;
            }
        }
        public static T instance => Instance;
    }
}

public class ImmersiveMode : SA.Pattern.Singleton<ImmersiveMode>
{
    public void EnableImmersiveMode() => Debug.Log("ImmersiveMode: on");
}

public class AN_PackageCheckResult
{
    public readonly string packageName;
    public readonly bool IsSucceeded;
    public AN_PackageCheckResult(string packageName, bool installed) { this.packageName = packageName; IsSucceeded = installed; }
}

public class AndroidNativeUtility : SA.Pattern.Singleton<AndroidNativeUtility>
{
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult;
    /// <summary>Empty: no package is installed here. Only a test sets one.</summary>
    public static readonly HashSet<string> installedPackages = new HashSet<string>();

    public void CheckIsPackageInstalled(string packageName) =>
        OnPackageCheckResult?.Invoke(new AN_PackageCheckResult(packageName, installedPackages.Contains(packageName)));
}
