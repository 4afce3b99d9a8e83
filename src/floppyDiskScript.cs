/*
 * A pickup that, when interacted with, plays a find sound, shows a localized crafting popup,
 * records the found recipe on progressManager, sets a Steam achievement and removes itself.
 * Interact drives the whole sequence in order. It detaches the sound source so the sound survives
 * the destroy, then runs three popup checks against the recipe flags, then calls CheckType to set
 * the flag for this disk's Recipe, and last makes the Steam calls inside a try block. Destroy is
 * deferred by Unity, so Interact runs to its end even when CheckType has already requested the
 * destroy.
 */
using Steamworks;
using UnityEngine;

public class floppyDiskScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField]
    private AudioSource findSource;
    /// <summary>
    /// Set in the inspector, this picks which progressManager flag CheckType sets.
    /// </summary>
    public recipe Recipe;

    /// <summary>
    /// Only burgerbomb, keypadhacker and chipfryer have cases in CheckType. For burrito and gordita
    /// no flag is set there.
    /// </summary>
    public enum recipe { burgerbomb, keypadhacker, chipfryer, burrito, gordita}



    /// <summary>
    /// The mapping does not follow declaration order: keypadhacker sets rec1, burgerbomb sets rec2
    /// and chipfryer sets rec3. Each case also calls Destroy, but control still returns to
    /// Interact, so the Steam calls and the final Destroy run afterwards.
    /// </summary>
    public void CheckType()
    {
        switch (Recipe)
        {
            case recipe.burgerbomb:
                progressManager.instance.rec2 = 1;
                Destroy(this.gameObject);
                break;

            case recipe.keypadhacker:
                progressManager.instance.rec1 = 1;
                Destroy(this.gameObject);
                break;

            case recipe.chipfryer:
                progressManager.instance.rec3 = 1;
                Destroy(this.gameObject);
                break;
        }
    }

    public void Interact()
    {
        // Play starts before the source is unparented. Setting its parent to null takes the
        // AudioSource's object out of this hierarchy, so destroying the disk does not destroy the
        // source and cut the sound short.
        findSource.Play();
        findSource.transform.parent = null;

        // The three checks test the flags, not Recipe, and they run before CheckType sets
        // anything. Each flag that is still 0 therefore requests its own popup: with rec1 and rec2
        // at 0 and rec3 at 1, one pickup requests the crafting popup twice.
        if(progressManager.instance.rec1 == 0)
        {
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Crafting", "You found a recipe! Go back to the Apartment to craft it");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Elaboración", "¡Has encontrado una receta! Vuelve a tu apartamento para elaborarla.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Fabricação", "Você encontrou uma receita! Volte ao apartamento para fabricá-la!");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Изготовление", "Вы нашли рецепт! Вернитесь в квартиру, чтобы заняться изготовлением!");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Préparation de recette", "Tu as trouvé une recette\u00A0! Rentre chez toi pour la préparer\u00A0!");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Yapım", "Bir yemek tarifi buldun! Daireye geri dönerek, onu yap!");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("制作", "你找到了一份设计图！赶紧回公寓制作吧！");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("打造", "你找到一張圖紙了！回到公寓打造它吧！");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("제작", "제작법을 찾았습니다! 아파트로 돌아가서 제작하세요!");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("クラフト", "レシピを見つけました！家に帰って製作しましょう！");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Creazione", "Hai trovato una ricetta! Torna all'appartamento per provarla!");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Anleitungen", "Du hast eine Anleitung gefunden! In deiner Wohnung kannst du damit neue Sachen zusammenbauen.");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Tworzenie", "Znajdujesz przepis! Wróć do mieszkania, aby go wykorzystać!");
                    break;
            }
        }

        // This is the same text table as above, gated on rec2 instead of rec1.
        if(progressManager.instance.rec2 == 0)
        {
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Crafting", "You found a recipe! Go back to the Apartment to craft it");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Elaboración", "¡Has encontrado una receta! Vuelve a tu apartamento para elaborarla.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Fabricação", "Você encontrou uma receita! Volte ao apartamento para fabricá-la!");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Изготовление", "Вы нашли рецепт! Вернитесь в квартиру, чтобы заняться изготовлением!");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Préparation de recette", "Tu as trouvé une recette\u00A0! Rentre chez toi pour la préparer\u00A0!");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Yapım", "Bir yemek tarifi buldun! Daireye geri dönerek, onu yap!");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("制作", "你找到了一份设计图！赶紧回公寓制作吧！");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("打造", "你找到一張圖紙了！回到公寓打造它吧！");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("제작", "제작법을 찾았습니다! 아파트로 돌아가서 제작하세요!");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("クラフト", "レシピを見つけました！家に帰って製作しましょう！");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Creazione", "Hai trovato una ricetta! Torna all'appartamento per provarla!");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Anleitungen", "Du hast eine Anleitung gefunden! In deiner Wohnung kannst du damit neue Sachen zusammenbauen.");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Tworzenie", "Znajdujesz przepis! Wróć do mieszkania, aby go wykorzystać!");
                    break;
            }
        }

        // This is the same table again, gated on rec3. A language string with no case shows
        // nothing in any of the three blocks.
        if (progressManager.instance.rec3 == 0)
        {
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Crafting", "You found a recipe! Go back to the Apartment to craft it");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Elaboración", "¡Has encontrado una receta! Vuelve a tu apartamento para elaborarla.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Fabricação", "Você encontrou uma receita! Volte ao apartamento para fabricá-la!");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Изготовление", "Вы нашли рецепт! Вернитесь в квартиру, чтобы заняться изготовлением!");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Préparation de recette", "Tu as trouvé une recette\u00A0! Rentre chez toi pour la préparer\u00A0!");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Yapım", "Bir yemek tarifi buldun! Daireye geri dönerek, onu yap!");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("制作", "你找到了一份设计图！赶紧回公寓制作吧！");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("打造", "你找到一張圖紙了！回到公寓打造它吧！");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("제작", "제작법을 찾았습니다! 아파트로 돌아가서 제작하세요!");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("クラフト", "レシピを見つけました！家に帰って製作しましょう！");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Creazione", "Hai trovato una ricetta! Torna all'appartamento per provarla!");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Anleitungen", "Du hast eine Anleitung gefunden! In deiner Wohnung kannst du damit neue Sachen zusammenbauen.");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Tworzenie", "Znajdujesz przepis! Wróć do mieszkania, aby go wykorzystać!");
                    break;
            }
        }

        // CheckType runs after the popups, so the flag it sets does not change which popups this
        // pickup requested.
        CheckType();

        // Any exception thrown by the two Steam calls is caught and logged, so the pickup still
        // reaches the final Destroy. The achievement is set again on every disk pickup.
        try
        {
            SteamUserStats.SetAchievement("ACH_Recipe");
            SteamUserStats.StoreStats();
        }

        catch
        {
            Debug.LogError("Could not find steamworks");
        }

        // For the three recipes with cases, CheckType has already requested this same destroy.
        Destroy(this.gameObject);
    }
}
