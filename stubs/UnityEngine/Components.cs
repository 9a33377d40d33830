// Stand-in of the Unity engine (not Unity's code): camera, animator, audio, renderers and art placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A perspective camera looking along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var local = new Vector3((2f * p.x / Screen.width - 1f) * TanHalf * Aspect, (2f * p.y / Screen.height - 1f) * TanHalf, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1f) / 2f * Screen.width, (l.y / (l.z * TanHalf) + 1f) / 2f * Screen.height, l.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps its parameters; the current state name is set by the host.</summary>
    public class Animator : Behaviour
    {
        public int layerCount = 1;
        public string currentState = "Base Layer.Idle";
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = currentState }; }
        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return weights.TryGetValue(layerIndex, out float w) ? w : 0f; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>Moves toward the value by the share of dampTime that deltaTime covers.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            parameters[name] = dampTime <= 0f ? value : current + (value - current) * Math.Min(1f, deltaTime / dampTime);
        }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playingUntil = -1f;

        public bool isPlaying { get { return Time.time < playingUntil; } }
        public void Play() { playingUntil = Time.time + (clip ? clip.length : 0f); }
        /// <summary>Sound is not rendered here.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Font : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
}
