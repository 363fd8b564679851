// Stand-in for Steamworks.NET's SteamAPI (outside code, not in this repo): the Steam service is not there, no network.
// RunCallbacks delivers the results of the calls made so far to the CallResults set on them, as Steam does when pumped.

using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        static ulong lastCall;
        static readonly Dictionary<ulong, object> results = new Dictionary<ulong, object>();
        static readonly List<Action> waiting = new List<Action>();

        public static void RunCallbacks()
        {
            var now = new List<Action>(waiting);
            waiting.Clear();
            foreach (Action deliver in now)
                deliver();
        }

        // Stand-in only: a call made, with the result Steam will give for it (null: none a CallResult here waits for).
        internal static SteamAPICall_t Queue(object result)
        {
            lastCall++;
            if (result != null)
                results[lastCall] = result;
            return new SteamAPICall_t { m_SteamAPICall = lastCall };
        }

        // Stand-in only: a CallResult waits for a call's result until the next RunCallbacks.
        internal static void Await(SteamAPICall_t call, Action<object> deliver)
        {
            if (results.TryGetValue(call.m_SteamAPICall, out object result))
            {
                results.Remove(call.m_SteamAPICall);
                waiting.Add(() => deliver(result));
            }
        }
    }
}
