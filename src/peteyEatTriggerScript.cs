/*
 * Reacts to food entering Petey's eating zone while he is awake and alive: Evil Pork feeds him,
 * and any other finished food item gets a warning popup.
 */
using UnityEngine;

public class peteyEatTriggerScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Evil Pork" && !demonicPeteyAI.instance.dead && demonicPeteyAI.instance.awake)
        {
            // Only an unparented Evil Pork counts. Feeding removes it, switches Petey to eating,
            // and raises both the meal count and the difficulty by one.
            if(other.transform.parent == null)
            {
                demonicPeteyAI.instance.DisappearFakeBurger();
                Destroy(other.transform.gameObject);
                demonicPeteyAI.instance.InitBehavior(demonicPeteyAI.Behavior.eat);
                demonicPeteyAI.instance.anim.SetTrigger("Fed");
                demonicPeteyAI.instance.totalMeals += 1;
                demonicPeteyAI.instance.difficultyMultiplier += 1;
            }
        }
        else if (other.transform.tag == "Finished Food Item" && other.transform.name != "Evil Pork" && !demonicPeteyAI.instance.dead && demonicPeteyAI.instance.awake)
        {
            print(other.transform.name);
            GameManagement.UtilityScript.ContextPopup("Incomplete Burger!", "You need a sandwich with all 5 toppings!");
        }
    }
}
