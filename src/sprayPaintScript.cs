/*
 * Runs a handheld spray can. OnEquip and OnThrow toggle usable, and Update polls the active
 * InControl device each frame before calling Usage. While fire input is present and the can is
 * usable with paint left, Usage plays the spray loop, raycasts from the main camera and places
 * paint decals on statically batched surfaces. It drains amount by elapsed time and lowers the
 * pitch with it. An empty can shows a localized popup instead, and with no fire input the sound
 * stops.
 */
using UnityEngine;
using InControl;

public class sprayPaintScript : MonoBehaviour, ICrosshair, IUsable
{
    public bool usable { get; set; }

    [SerializeField] private GameObject paint;


    public bool isBeingUsed { get; set; }


    [SerializeField] private AudioSource spray;

    /// <summary>
    /// Seconds of spraying left; Start sets it to 10.
    /// </summary>
    public float amount;

    private InputDevice id;


    public void OnEquip()
    {
        usable = true;
    }


    public void OnThrow()
    {
        usable = false;
    }


    // Start is called before the first frame update
    void Start()
    {
        amount = 10;
    }

    // Update is called once per frame
    void Update()
    {
        // Fetched each frame so input follows whichever device is currently active.
        id = InputManager.ActiveDevice;
        Usage();
    }


    public void Usage()
    {
        // WasReleased is true only on the frame Action3 is let go, while the mouse check holds for
        // every frame the button is down.
        if (Input.GetMouseButton(0) || id.Action3.WasReleased)
        {
            if (usable)
            {
                if (amount > 0)
                {

                    if (spray.isPlaying == false) { spray.Play(); }
                    RaycastHit hit;
                    // Only hits within 5 units of the camera get paint.
                    if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 5.0f))
                    {
                        // Only statically batched renderers get paint; a hit collider without a
                        // Renderer is skipped.
                        Renderer hitRenderer = hit.transform.GetComponent<Renderer>();
                        if (hitRenderer != null && hitRenderer.isPartOfStaticBatch == true ) { 

                            // FromToRotation turns the decal's up axis onto the surface normal;
                            // scaling Vector3.up by 0.03 does not change the result, since only
                            // direction counts.
                            GameObject go = (GameObject)Instantiate(paint, hit.point, Quaternion.FromToRotation(Vector3.up * 0.03f, hit.normal));
                        var curScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                        // Only decals made in the Apartment scene get an ES3AutoSave component.
                        if (curScene.name == "Apartment")
                        {
                            go.AddComponent<ES3AutoSave>();
                        }
                        // Width grows with distance: a hit 2 units away gives 0.2 on x and z, and
                        // one at 5 units gives 0.5; y stays fixed.
                        go.transform.localScale = new Vector3(hit.distance / 10, 0.003629255f, hit.distance / 10);
                        // Parenting to the hit object's parent makes the decal its sibling rather
                        // than its child.
                        go.transform.parent = hit.transform.parent;
                    }

                    }
                    // Paint drains whether or not the ray hit anything; starting from 10, the can
                    // lasts about 10 seconds of held input.
                    amount -= Time.deltaTime;
                    // Pitch tracks the remaining paint: after 4 seconds amount is 6 and pitch is
                    // 0.6.
                    spray.pitch = amount / 10;
                }

                else

                  

                    switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Spraycan", "You're out of juice! (Maybe for the better)");
                        break;

                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Espray", "¡Se te ha acabado! (Quizá sea mejor así...).");
                        break;

                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Lata de spray", "Acabou o conteúdo! (talvez seja melhor mesmo)");
                        break;

                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Аэрозольный баллончик", "Краска закончилась! (Возможно, это и к лучшему.)");
                        break;

                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Bombe de peinture", "Elle est vide (c'est sans doute mieux comme ça)\u00A0!");
                        break;

                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Sprey Tenekesi", "Spreyin bitmiş! (Belki de, böylesi daha iyi)");
                        break;

                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("喷漆罐", "用光了！（也许这样更好）");
                        break;

                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("噴罐", "已經用完了！（可能這樣更好）");
                        break;

                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("스프레이 캔", "다 떨어졌습니다! 차라리 잘됐네요.");
                        break;

                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("スプレー缶", "空っぽです！（空っぽで良かったのかも...)");
                        break;

                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Bomboletta spray", "È finita! (Forse è meglio)");
                        break;

                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Sprühdose", "Du hast keine Farbe mehr! (Und vielleicht ist das auch besser so.)");
                        break;

                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Aerozol", "Skończyła ci się farba! (może to i lepiej).");
                        break;
                }
            }
           
        }

        else
        {
            // Any frame without fire input stops the spray sound, whatever usable is.
            spray.Stop();
        }
    }
}
