// Stand-in for UnityEngine's renderers (Renderer, SpriteRenderer, LineRenderer) and ParticleSystem: nothing is drawn;
// their state is recorded for the game, the start and tests to read. Not the real engine.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material material { get; set; }

        // World-space box of what would be drawn.
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
        public bool flipX { get; set; }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;

        // Growing keeps the existing points and adds (0,0,0) ones; shrinking drops the last ones.
        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, Math.Max(0, value));
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetPositions(Vector3[] positions) => Array.Copy(positions, this.positions, Math.Min(positions.Length, this.positions.Length));

        public override Bounds bounds
        {
            get
            {
                if (positions.Length == 0)
                {
                    return base.bounds;
                }
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 hi = -lo;
                foreach (Vector3 local in positions)
                {
                    Vector3 p = useWorldSpace ? local : transform.TransformPoint(local);
                    lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                    hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        // Like Unity, also plays (or stops) the particle systems below this one.
        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                ps.isPlaying = true;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                ps.isPlaying = false;
            }
        }
    }
}
