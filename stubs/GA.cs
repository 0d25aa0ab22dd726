// Stand-in for the GameAnalytics SDK: a design event is logged, nothing is sent to a server.
using UnityEngine;

public static class GA
{
    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName)
            {
                Debug.Log("GA design event: " + eventName);
            }
        }
    }
}
