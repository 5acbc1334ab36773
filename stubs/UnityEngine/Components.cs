// Stand-in for the Unity engine (not Unity's code): the built-in components the game's scripts use.
// None renders or plays anything; each keeps what it was told, so a run can see it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        /// <summary>Setting it keeps localPosition.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        /// <summary>The parent's position plus localPosition; parent rotation and scale are ignored.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            // Only direct children are matched, by exact name. Unity's lookup also takes a
            // slash-separated path.
            return children.Find(c => c.name == name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material shared;

        public Material material
        {
            get { return shared ?? (shared = new Material()); }
        }

        public Material sharedMaterial
        {
            // Here sharedMaterial is the very object that material gives. In Unity, reading
            // material makes a copy of the shared one for this renderer.
            get { return material; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Texture : Object
    {
    }

    public class MovieTexture : Texture
    {
        public float duration;
        public AudioClip audioClip;
        public bool isPlaying;

        public void Play()
        {
            // Here isPlaying stays true for good, since nothing ends the movie after its duration
            // as Unity's would.
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastOneShot;
        public int oneShots;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            lastOneShot = oneShot;
            oneShots++;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public bool isStopped;

        /// <summary>No particle is ever emitted here, so there is none to clear.</summary>
        public void Clear()
        {
        }

        public void Stop()
        {
            isStopped = true;
        }
    }

    public class Animator : Behaviour
    {
        public string state;
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetBool(string boolName, bool value)
        {
            bools[boolName] = value;
        }

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }
}
