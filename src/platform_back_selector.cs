/*
 * Picks a random background material for a platform's back renderer based on how deep the parent
 * platform is. Above y -67.5 it uses the first set. At or below that, it uses the second set when
 * its own x is above -142.5. At or below y -142.5 it uses the third set, which replaces any
 * earlier pick.
 */
using UnityEngine;

public class platform_back_selector : MonoBehaviour
{


    public Renderer rendy;
    void OnEnable()
    {
        SetBackground();

    }
    public void SetBackground()
    {
        if (transform.parent.position.y > -67.5f)
        {
            // sharedMaterial assigns the material asset directly, without making a per-renderer
            // copy.
            rendy.sharedMaterial = level_back_materialManager.BackMaterials[Random.Range(0, level_back_materialManager.BackMaterials.Length)];
        }
        if (transform.parent.position.y<=-67.5f)
        {
            // This test reads the selector's own x, not the parent's y. With parent y -100 and x
            // -150, no branch matches and the material stays as it was.
            if (transform.position.x > -142.5f){
                rendy.sharedMaterial = level_back_materialManager.BackMaterials2[Random.Range(0, level_back_materialManager.BackMaterials2.Length)];
            }
        }
        if (transform.parent.position.y <= -142.5f)
         {
                // With parent y -150 and x above -142.5, the second-set pick is made first and
                // then overwritten here.
                rendy.sharedMaterial = level_back_materialManager.BackMaterials3[Random.Range(0, level_back_materialManager.BackMaterials3.Length)];
         }

    }

}
