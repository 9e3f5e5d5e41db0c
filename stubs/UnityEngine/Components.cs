// Stand-in for the Unity engine: Animator with its animation events, renderers, sound, camera and text
// assets. Nothing is drawn or heard; the components keep the state that the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        HashSet<string> triggers = new HashSet<string>();
        Dictionary<string, bool> seen = new Dictionary<string, bool>();
        List<(string parameter, string[] methods)> events = new List<(string, string[])>();
        bool stepped;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;

        /// <summary>(host) The names of the bools that are true.</summary>
        public IEnumerable<string> TrueBools => bools.Where(b => b.Value).Select(b => b.Key);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(this);

        /// <summary>(host) Binds animation events as a clip would send them: when the bool goes true or
        /// the trigger is set, or at the first step when the parameter is null.</summary>
        public void AddEvent(string parameter, params string[] methods) => events.Add((parameter, methods));

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
            layerWeights = new Dictionary<int, float>(layerWeights);
            triggers = new HashSet<string>(triggers);
            seen = new Dictionary<string, bool>(seen);
        }

        internal static void Step()
        {
            foreach (var go in Engine.objects.ToArray())
                foreach (var anim in go.components.OfType<Animator>().ToArray())
                    if (go.activeInHierarchy && anim.enabled && anim.speed != 0)
                        anim.SendEvents();
        }

        void SendEvents()
        {
            var set = triggers.ToList();
            triggers.Clear();
            foreach (var (parameter, methods) in events)
            {
                bool fire;
                if (parameter == null)
                    fire = !stepped;
                else
                {
                    bool now = GetBool(parameter);
                    fire = set.Contains(parameter) || now && !(seen.TryGetValue(parameter, out var was) && was);
                    seen[parameter] = now;
                }
                if (fire)
                    foreach (var method in methods)
                        gameObject.SendMessage(method);
            }
            stepped = true;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly Animator animator;

        internal AnimatorStateInfo(Animator animator) => this.animator = animator;

        /// <summary>A state is playing while its bool is true; "idle" while no bool is.</summary>
        public bool IsName(string name) => name == "idle" ? !animator.TrueBools.Any() : animator.GetBool(name);
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }
}
