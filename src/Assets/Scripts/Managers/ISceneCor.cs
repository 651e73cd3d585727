/*
 * Contract for a type that exposes one IEnumerator worker, the shape Unity's StartCoroutine
 * accepts.
 */
using System.Collections;

public interface ISceneCor
{
    IEnumerator Worker();
}
