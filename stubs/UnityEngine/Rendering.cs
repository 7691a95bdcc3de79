// Stand-in for the Unity engine, not the engine: meshes, renderers, camera, animation, sound and particles,
// with what a player would see or hear printed to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0], normalArray = new Vector3[0];
        Vector2[] uvArray = new Vector2[0];
        int[] triangleArray = new int[0];

        public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])normalArray.Clone(); } set { normalArray = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvArray.Clone(); } set { uvArray = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])triangleArray.Clone(); } set { triangleArray = (int[])value.Clone(); } }

        public void Clear()
        {
            vertexArray = normalArray = new Vector3[0];
            uvArray = new Vector2[0];
            triangleArray = new int[0];
        }

        // Each vertex gets the normalised sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            var sums = new Vector3[vertexArray.Length];
            for (int i = 0; i + 2 < triangleArray.Length; i += 3)
            {
                Vector3 a = vertexArray[triangleArray[i]], b = vertexArray[triangleArray[i + 1]], c = vertexArray[triangleArray[i + 2]];
                Vector3 face = Vector3.Cross(b - a, c - a).normalized;
                for (int k = 0; k < 3; k++)
                    sums[triangleArray[i + k]] += face;
            }
            normalArray = sums.Select(n => n.normalized).ToArray();
        }

        internal Mesh Copy() => (Mesh)MemberwiseClone();

        // A unit cube: four vertices a face, two triangles a face, facing outward.
        internal static Mesh Cube()
        {
            var faces = new[] { Vector3.right, -Vector3.right, Vector3.up, -Vector3.up, Vector3.forward, -Vector3.forward };
            var mesh = new Mesh();
            var corners = new List<Vector3>();
            var normals = new List<Vector3>();
            var uvs = new List<Vector2>();
            var triangles = new List<int>();
            foreach (var normal in faces)
            {
                Vector3 v = normal.y != 0 ? Vector3.forward : Vector3.up, u = Vector3.Cross(normal, v);
                triangles.AddRange(new[] { 0, 1, 2, 0, 2, 3 }.Select(k => k + corners.Count));
                foreach (var (s, t) in new[] { (-1, -1), (-1, 1), (1, 1), (1, -1) })
                {
                    corners.Add((normal + u * s + v * t) * 0.5f);
                    normals.Add(normal);
                    uvs.Add(new Vector2((s + 1) / 2, (t + 1) / 2));
                }
            }
            mesh.vertices = corners.ToArray();
            mesh.normals = normals.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.triangles = triangles.ToArray();
            return mesh;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] Mesh ownMesh;

        // The filter's own copy of its shared mesh, made on first read.
        public Mesh mesh
        {
            get
            {
                if (ownMesh == null)
                    ownMesh = sharedMesh = sharedMesh == null ? new Mesh() : sharedMesh.Copy();
                return ownMesh;
            }
            set { ownMesh = sharedMesh = value; }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) { textureOffsets[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public float startLifetime = 5f;
        public float startSpeed = 5f;

        public void Play() { Console.WriteLine(name + ": particles play"); }
    }

    public class AudioClip : Object
    {
        // Stand-in member: a clip is only its name here.
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine(name + ": plays " + clip?.name); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // A 16:9 view: the centre of the viewport looks straight along the camera's forward.
        public Ray ViewportPointToRay(Vector3 position)
        {
            float height = 2 * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(transform.position, transform.rotation * new Vector3((position.x - 0.5f) * height * 16 / 9, (position.y - 0.5f) * height, 1));
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
    }

    // Holds parameters only: there are no animation states, so none is ever reported as playing.
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        [NonSerialized] readonly Dictionary<int, float> parameters = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
                hash = unchecked(hash * 31 + c);
            names[hash] = name;
            return hash;
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { Console.WriteLine(gameObject.name + ": trigger " + names[id]); }
        public void SetBool(int id, bool value) { parameters[id] = value ? 1 : 0; }
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public float GetFloat(string name) => parameters.TryGetValue(StringToHash(name), out float value) ? value : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }
}
