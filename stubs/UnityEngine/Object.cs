// Stand-in for the Unity engine's objects: game objects, their components and behaviours, as far as
// src/ uses them. The world they live in is run by Engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }

		public static Object Instantiate(Object original) {
			return Engine.Copy((GameObject)original);
		}

		// Takes effect at the frame's end.
		public static void Destroy(Object obj) {
			Engine.doomed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		// A destroyed object counts as missing, as in Unity.
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !(obj is GameObject go && go.destroyed);
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, destroyed, kept;

		// A new object joins the scene; Engine.Prefab takes it out again.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.active && o.name == name);
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach (var c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the method on every behaviour of the object that has it.
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Engine.Call(c, methodName, value);
				}
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Invocation(this, methodName, time, -1f));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		// Runs to the first yield now; each `yield return null` resumes it the next frame.
		public void StartCoroutine(string methodName) {
			var routine = (IEnumerator)Engine.Call(this, methodName, null);
			if (routine.MoveNext()) {
				Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			}
		}

		public void StopAllCoroutines() {
			Engine.coroutines.RemoveAll(c => c.Key == this);
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public void Translate(float x, float y, float z) {
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}
	}
}
