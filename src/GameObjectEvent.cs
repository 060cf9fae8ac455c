/*
 * A serializable UnityEvent carrying one GameObject, usable as a serialized field.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class GameObjectEvent : UnityEvent<GameObject>
{
}
