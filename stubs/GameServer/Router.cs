// Game-server stand-in: the route table. Each area's file has `public static void Register(Router r)`, found by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Router
    {
        /// <summary>Route → handler; the handler's result is the reply body (null means {error:false, code:200}).</summary>
        public readonly Dictionary<string, Func<Session, JObject, JObject>> Routes = new Dictionary<string, Func<Session, JObject, JObject>>();

        public void Add(string route, Func<Session, JObject, JObject> handler)
        {
            Routes[route] = handler;
        }

        /// <summary>Calls every static Register(Router) in this assembly.</summary>
        public void RegisterAll()
        {
            foreach (var type in typeof(Router).Assembly.GetTypes())
            {
                var m = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Router) }, null);
                if (m != null)
                    m.Invoke(null, new object[] { this });
            }
        }
    }
}
