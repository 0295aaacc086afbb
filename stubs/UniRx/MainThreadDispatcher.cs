// Library stand-in (UniRx): MainThreadDispatcher.Post queues work for the player loop's main thread.
using System;

namespace UniRx
{
    public static class MainThreadDispatcher
    {
        public static void Post(Action action) => UnityEngine.Player.Post(action);
    }
}
