using UnityEngine;

/// <summary>
/// A burst of particles that flies from one place to another (coins to the counter, the pot to
/// the winner). Here it only moves its own object along the way; the particles are art.
/// </summary>
public class ParticleSystemMove : MonoBehaviour
{
    Transform from;
    Transform to;
    float duration;
    float elapsed;
    bool playing;

    /// <summary>Flies from start to end; count is how many particles a real burst would carry.</summary>
    public void Play(Transform start, Transform end, int count)
    {
        from = start;
        to = end;
        duration = 1f;
        elapsed = 0f;
        playing = start != null && end != null;
        if (playing) transform.position = start.position;
    }

    void Update()
    {
        if (!playing) return;
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        transform.position = Vector3.Lerp(from.position, to.position, t);
        if (t >= 1f) playing = false;
    }
}
