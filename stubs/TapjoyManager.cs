// Stand-in for the offer/ad service's manager (not rebuilt: no network here). Each call to the
// service is recorded, so a run can show it; nothing is sent and nothing is granted.
using System.Collections.Generic;
using UnityEngine;

public class TapjoyManager : MonoBehaviour
{
    private static TapjoyManager Instance;
    public TapjoyConnect tapjoyConnectInstance = new TapjoyConnect();

    public static TapjoyManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject managerObject = new GameObject("TapjoyManager");
            Instance = managerObject.AddComponent(typeof(TapjoyManager)) as TapjoyManager;
            DontDestroyOnLoad(managerObject);
        }
        return Instance;
    }
}

public class TapjoyConnect
{
    public List<string> calls = new List<string>();

    public void Call(string method, params object[] args)
    {
        calls.Add(method + "(" + string.Join(", ", args) + ")");
    }
}
