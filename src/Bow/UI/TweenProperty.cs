using System;
using System.Reflection;
using UnityEngine;

namespace Bow.UI
{
    /// <summary>
    /// Tweens one property of a component on its object; enabled = false stops it.
    /// </summary>
    public class TweenProperty : MonoBehaviour
    {
        private Component m_target;
        private PropertyInfo m_property;
        private float m_from;
        private float m_to;
        private float m_seconds;
        private float m_elapsed;

        /// <summary>
        /// args: property, from, to, seconds. The object's one TweenProperty is reused.
        /// </summary>
        public static TweenProperty BeginTween(GameObject go, string componentName, object[] args)
        {
            TweenProperty tween = go.GetComponent<TweenProperty>() ?? go.AddComponent<TweenProperty>();
            tween.m_target = go.GetComponent(componentName);
            tween.m_property = tween.m_target.GetType().GetProperty((string)args[0]);
            tween.m_from = Convert.ToSingle(args[1]);
            tween.m_to = Convert.ToSingle(args[2]);
            tween.m_seconds = Convert.ToSingle(args[3]);
            tween.m_elapsed = 0f;
            tween.enabled = true;
            return tween;
        }

        private void Update()
        {
            m_elapsed += Time.deltaTime;
            float t = Mathf.Min(m_elapsed / m_seconds, 1f);
            m_property.SetValue(m_target, m_from + (m_to - m_from) * t);
            if (t >= 1f)
            {
                enabled = false;
            }
        }
    }
}
