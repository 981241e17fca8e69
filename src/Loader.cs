/*
 * Animates the loading balls by cycling their textures every 0.1 seconds for loadingTime seconds,
 * after clearing the game's playing and finished flags.
 */
using System.Collections;
using UnityEngine;

public class Loader : MonoBehaviour
{
    /// <summary>
    /// Each ball starts at the texture index matching its position and counts down, wrapping from 0
    /// to 8. loadingBalls may hold at most nine entries, and textures needs at least nine.
    /// </summary>
    private readonly int[] indexes = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
    public GameObject[] loadingBalls;
    public float loadingTime;
    public Texture[] textures;

    private IEnumerator Start()
    {
        Game.isPlaying = false;
        Game.finishedGame = false;
        StartCoroutine(Init());
        // This wait only ends Start's own coroutine; Init keeps running on its own schedule.
        yield return new WaitForSeconds(this.loadingTime * 0.8f);
    }

    private IEnumerator Init()
    {
        float timer = 0f;
        while (timer < this.loadingTime)
        {
            for (int i = 0; i < this.loadingBalls.Length; i++)
            {
                this.loadingBalls[i].GetComponent<Renderer>().material.mainTexture = this.textures[this.indexes[i]];
                if (this.indexes[i] == 0)
                {
                    this.indexes[i] = 8;
                }
                else
                {
                    this.indexes[i]--;
                }
            }
            // The timer advances by a fixed 0.1 per step rather than by measured time.
            timer = timer + 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
