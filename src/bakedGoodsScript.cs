/*
 * Tracks how long one food item has been baked and ages it from raw to cooked to stale. While the
 * oven has isBaking set, Update adds elapsed time to cookAmount, three times as fast with
 * upgrade1. At 30 the item becomes cooked, is retagged and gets a cooked material. From then on
 * staleTimer runs until the item turns stale after another 30 seconds.
 */
using UnityEngine;

public class bakedGoodsScript : MonoBehaviour
{
    public enum Levels
    {
        raw,
        cooked,
        stale
    }

    public bool isBaking;

    public float cookAmount;

    public float staleTimer;

    private MeshRenderer mat;

    private SkinnedMeshRenderer mat2;

    public bool isPie = false;

    public bool isRat;

    public bool upgrade1;
    public Levels levels;

    private void Start()
    {
        levels = Levels.raw;
        // Rat items draw with a SkinnedMeshRenderer on a child and others with a MeshRenderer on
        // this object; Update uses the matching one.
        if (!isRat)
        {
            mat = GetComponent<MeshRenderer>();
        }
        else
        {
            mat2 = GetComponentInChildren<SkinnedMeshRenderer>();
        }
        // Read at Start; the oven hands over its own flag when a bake starts, so an upgrade bought
        // later also speeds up items that already exist.
        if (FileBasedPrefs.GetInt("upgrade_oven1", 0) == 1)
        {
            upgrade1 = true;
        }
    }

    private void Update()
    {
        if (isBaking)
        {
            if (!upgrade1)
            {
                cookAmount += Time.deltaTime;
            }
            else
            {
                cookAmount += Time.deltaTime * 3f;
            }
        }
        // Once the threshold is met this block runs every frame, setting levels back to cooked
        // before the stale check below sets it to stale again, so staleTimer keeps counting.
        if (cookAmount >= 30f)
        {
            levels = Levels.cooked;
            base.transform.gameObject.tag = "Finished Food Item";
            if (!isRat)
            {
                if (!isPie)
                {
                    mat.material = Resources.Load<Material>("Materials/Mat_Food_Cookie");
                }
                else
                {
                    mat.material = Resources.Load<Material>("Materials/Mat_Food_Pie");
                }
            }
            if (isRat)
            {
                mat2.material = Resources.Load<Material>("Materials/Mat_Food_Pie");
            }
        }
        if (levels == Levels.cooked)
        {
            staleTimer += Time.deltaTime;
        }
        if (staleTimer >= 30f)
        {
            levels = Levels.stale;
        }
    }
}
