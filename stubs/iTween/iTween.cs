// Stand-in for the iTween tween library: MoveTo and RotateTo move straight to their target over game
// time, then send the oncomplete message. Easing is not done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool rotate;
    Vector3 from, to;
    float time, elapsed;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    // "position", or "y" alone.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, target.transform.position);
    }

    // "y" in degrees.
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true, target.transform.eulerAngles);
    }

    // The tweens running in the scene.
    public static int Count()
    {
        return FindObjectsOfType<iTween>().Length;
    }

    // A new tween replaces one of the same kind on the target.
    static void Launch(GameObject target, Hashtable args, bool rotate, Vector3 from)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.rotate == rotate)
                Destroy(old);
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.from = from;
        tween.to = args.Contains("position") ? (Vector3)args["position"] : new Vector3(from.x, Convert.ToSingle(args["y"]), from.z);
        tween.time = Convert.ToSingle(args["time"]);
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 at = elapsed >= time ? to : from + (to - from) * (elapsed / time);
        if (rotate)
            transform.eulerAngles = at;
        else
            transform.position = at;
        if (elapsed >= time)
        {
            Destroy(this);
            if (oncomplete != null)
                oncompletetarget.SendMessage(oncomplete);
        }
    }
}
