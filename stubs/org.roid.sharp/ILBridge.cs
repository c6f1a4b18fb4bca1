// A plain stand-in for org.roid.sharp.ILBridge, the ad mediation bridge on the phone's Java side: it
// shows no ad. It keeps the callback that setVideoCompleteCallback names and, on mediaLoadVideo, reports
// the video watched to the end by calling that method on the active GameObject of that name, as
// UnitySendMessage does. A test may set watched to false to have a video closed before its end.
using UnityEngine;

namespace org.roid.sharp
{
    public static class ILBridge
    {
        public static bool watched = true;

        private static string objectName;

        private static string methodName;

        internal static void Called(string method, object[] args)
        {
            if (method == "setVideoCompleteCallback")
            {
                objectName = (string)args[0];
                methodName = (string)args[1];
            }
            else if (method == "mediaLoadVideo" && objectName != null && watched)
                GameObject.Find(objectName)?.SendMessage(methodName);
        }
    }
}
