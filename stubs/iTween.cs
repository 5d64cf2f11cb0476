// Stand-in for iTween, the tweening plug-in: ValueTo sends the end value to the "onupdate" method at once,
// then calls the "oncomplete" method, by SendMessage.
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        // ValueTo here jumps straight to the end value, unlike iTween, which tweens over time.
        target.SendMessage((string)args["onupdate"], args["to"]);
        target.SendMessage((string)args["oncomplete"], null);
    }
}
