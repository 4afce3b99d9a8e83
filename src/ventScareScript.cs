/*
 * On the Main Character's first entry into this trigger, shows the mesh, may play a random sound
 * and the Scare animation, and four seconds later destroys the whole root object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ventScareScript : MonoBehaviour
{
    public bool byChance;

    [SerializeField]
    AudioClip[] happySounds;

    [SerializeField]
    AudioSource happySoundSource;

    [SerializeField]
    Animator anim;

    bool hashap;

    [SerializeField]
    GameObject mesh;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            if (!hashap)
            {
                mesh.SetActive(true);

                hashap = true;

                if (byChance)
                {
                    // Range(1, 6) returns 1 to 5, so with byChance the scare plays one time in
                    // five.
                    int rand = UnityEngine.Random.Range(1, 6);

                    if(rand == 1)
                    {
                        happySoundSource.clip = happySounds[UnityEngine.Random.Range(0, happySounds.Length)];
                        happySoundSource.Play();
                        anim.SetTrigger("Scare");

                        
                    }
                }
                else
                {
                    happySoundSource.clip = happySounds[UnityEngine.Random.Range(0, happySounds.Length)];
                    happySoundSource.Play();
                    anim.SetTrigger("Scare");
                }

                StartCoroutine(Delete());

            }
        }
    }

    IEnumerator Delete()
    {
        yield return new WaitForSeconds(4);
        // Unparenting the sound source takes it out of the hierarchy destroyed below, so a sound
        // that is still playing is not cut off.
        happySoundSource.transform.parent = null;
        Destroy(transform.root.gameObject);
    }
}
