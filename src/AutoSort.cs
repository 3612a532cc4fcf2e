/*
 * Gives an object and all its children, including inactive ones, a draw order based on screen
 * height, so that things lower on screen draw in front. Start moves every mesh and sprite renderer
 * to the "Characters" sorting layer. LateUpdate runs after the frame's movement, recomputes the
 * order from the object's screen y, and also shifts the z centre of any BoxCollider.
 */
using UnityEngine;

public class AutoSort : MonoBehaviour {
    // Use this for initialization
    void Start () {
        MeshRenderer[] mrs = this.GetComponentsInChildren<MeshRenderer>(true);
        foreach (MeshRenderer item in mrs) {
            item.sortingLayerName = "Characters";
        }

        SpriteRenderer[] srs = this.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer item in srs) {
            item.sortingLayerName = "Characters";
        }
    }

    void LateUpdate () {

        // Lower on screen gives a larger order. With Screen.height 1080 and screen y 300,
        // tempOrder is (1080-300)*10 = 7800, which leaves the last digit free for per-renderer
        // offsets.
        int tempOrder = ((Screen.height - (int)Camera.main.WorldToScreenPoint(gameObject.transform.position).y)) * 10;

        BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
        if (boxCollider != null) {
            float offsetDir = 1;
            if (gameObject.transform.eulerAngles.y > 90) {
                offsetDir = -1;
            }
            // The collider z centre shrinks as the order grows (7800 gives 1 - 0.78 = 0.22), and
            // it turns negative when the object's y rotation is over 90 degrees.
            boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y, offsetDir * (1f - ((float)tempOrder / 10000f)));
        }

        MeshRenderer[] mrs = this.GetComponentsInChildren<MeshRenderer>(true);
        foreach (MeshRenderer item in mrs) {
            // Keeps the last digit of each mesh renderer's previous order, so that offset survives
            // each frame's rewrite; sprites get no such offset.
            int origOrderExceedingThousands = item.sortingOrder % 10;
            int newOrder = tempOrder + origOrderExceedingThousands;
            item.sortingOrder = newOrder;
        }

        SpriteRenderer[] srs = this.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer item in srs) {
            item.sortingOrder = tempOrder;
        }
    }
}
