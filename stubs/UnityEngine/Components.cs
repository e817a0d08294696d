// Stand-in for Unity: what Unity renders, plays or animates, as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Unity gives AudioClip no public constructor and makes clips through AudioClip.Create;
        /// here a named clip is built directly.
        /// </summary>
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Every play prints "sound: OBJECT CLIP".</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public float volume = 1;
        public float pitch = 1;

        public void Play()
        {
            isPlaying = true;
            EngineHost.Log("sound: " + name);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => EngineHost.Log("sound: " + name + " " + clip?.name);
    }

    /// <summary>Stores the parameters; the host reads them.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }

    public class RawImage : Behaviour
    {
        public Color color;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight toward the destination at speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        bool hasDestination;
        Vector3 target;

        public Vector3 destination
        {
            get => target;
            set { target = value; hasDestination = true; }
        }

        internal void Step()
        {
            if (!enabled || !hasDestination) return;
            Vector3 toTarget = target - transform.position;
            float step = speed * Time.deltaTime;
            // The agent moves in a straight line, with no acceleration, stopping distance or
            // obstacles, unlike Unity's agent, which follows a path over the baked NavMesh.
            transform.position = toTarget.magnitude <= step ? target : transform.position + toTarget.normalized * step;
        }
    }
}
