/*
 * HideObj blacks out obj's sprite and stops this Animator, after first asking acc, when set, to
 * move the star picked by this object's name.
 */
using UnityEngine;

public class EffectAnim1 : MonoBehaviour {
    public GameObject obj;
    public AccountRoot acc;

    private void Start() {

    }

    public void HideObj() {
        if (obj != null) {

            if (acc != null) {
                // The object name must be a number: "3" gives index 2, and a non-numeric name
                // throws.
                int index = int.Parse(gameObject.name) - 1;
                acc.MoveStar(index);
            }


            obj.GetComponent<UISprite>().color = Color.black;
            transform.GetComponent<Animator>().enabled = false;
        }
    }
}
