/*
 * Awake stores each subclass's newest woken component as its type's static instance.
 */
using UnityEngine;

namespace WelbeVel
{
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T instance { get; private set; }

        protected virtual void Awake()
        {
            instance = (T)this;
        }
    }
}
