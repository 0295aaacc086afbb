// Engine stand-in: Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        readonly GameObject owner;
        internal bool awoken, enableSent, started;

        public Component() { owner = GameObject.pendingOwner; }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner != null ? owner.name : base.name; set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get => owner.tag; set => owner.tag = value; }
        /// <summary>
        /// This compares strings only, so a tag that is not defined just gives false. Unity reports
        /// an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => owner.tag == tag;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set { if (enabledValue == value) return; enabledValue = value; Player.RefreshComponent(this); }
        }
        public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(co);
            Player.Advance(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in Player.coroutines)
                if (co.owner == (object)this && co.routine == routine) co.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var co in Player.coroutines)
                if (co.owner == (object)this) co.done = true;
        }

        public void Invoke(string methodName, float time) => Player.AddTimer(Time.time + time, 0, this, methodName);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Player.AddTimer(Time.time + time, repeatRate, this, methodName);
        public void CancelInvoke() => Player.timers.RemoveAll(t => t.owner == (object)this);
        public void CancelInvoke(string methodName) => Player.timers.RemoveAll(t => t.owner == (object)this && t.method == methodName);
        public bool IsInvoking() => Player.timers.Exists(t => t.owner == (object)this);
        public bool IsInvoking(string methodName) => Player.timers.Exists(t => t.owner == (object)this && t.method == methodName);
    }
}
