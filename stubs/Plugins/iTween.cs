// Stand-in for the iTween animation plug-in: MoveTo slides an object to a position over a time,
// linearly, through an iTweenMove component on the object that removes itself when done.
using UnityEngine;

public static class iTween
{
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTweenMove move = target.GetComponent<iTweenMove>();
        if (move == null || move.done)
            move = target.AddComponent<iTweenMove>();
        move.from = target.transform.position;
        move.to = position;
        move.duration = time;
        move.elapsed = 0;
        Debug.Log("iTween: " + target.name + " moves to (" + position.x + ", " + position.y + ", " + position.z + ") over " + time + " s");
    }
}

// The moving part of iTween.MoveTo. A new MoveTo on the same object replaces the running move.
public class iTweenMove : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration;
    public float elapsed;
    public bool done;

    void Update()
    {
        if (done)
            return;
        elapsed += Time.deltaTime;
        float t = duration <= 0 || elapsed >= duration ? 1 : elapsed / duration;
        transform.position = from + (to - from) * t;
        if (t >= 1)
        {
            done = true;
            Destroy(this);
        }
    }
}
