/*
 * A scenery piece whose ElementType picks its sprite and decides what happens when the player
 * touches it. Awake shows the sprite for the starting type. cut turns an onion or root into its
 * cut type, makes its collider a trigger and plays effects, or switches an off totem on; every
 * other type is left unchanged. OnTriggerEnter runs cut for the player and, for stones, casts a
 * ray toward the sword and has the player reflect it.
 */
using UnityEngine;

public class ScenarioElement : MonoBehaviour
{
    public ElementType type;
    public SpriteRenderer sprite;
    public Sprite[] spriteList;
    public ParticleSystem spark;

    /// <summary>
    /// May be null; cut checks it before each use.
    /// </summary>
    private Collider collider;

    private void Awake()
    {
        // spriteList must follow the ElementType order, e.g. Raiz02 is index 9, and have an entry
        // for each type used, including cut ones.
        sprite.sprite = this.spriteList[(int)type];

        collider = GetComponent<Collider>();
    }

    public void cut()
    {
        switch (type)
        {
            case ElementType.Cebola:
                type = ElementType.CebolaCortada;
                // As a trigger the cut piece stops blocking movement but still raises trigger
                // events.
                if(collider != null) collider.isTrigger = true;
                AudioManager.Instance.playOnionCut();
                // Onion effects spawn 0.7 units above the element, root effects 0.4.
                ParticleManager.Instance.playOnionCut(transform.position + Vector3.up * 0.7f, Quaternion.Euler(-60.9f, -180, -180));
                break;

            case ElementType.Raiz01:
                type = ElementType.Raiz01Cortada;
                if (collider != null) collider.isTrigger = true;
                ParticleManager.Instance.playRootCut(transform.position + Vector3.up * 0.4f, Quaternion.Euler(-60.9f, -180, -180));
                break;

            case ElementType.Raiz02:
                type = ElementType.Raiz02Cortada;
                if (collider != null) collider.isTrigger = true;
                ParticleManager.Instance.playRootCut(transform.position + Vector3.up * 0.4f, Quaternion.Euler(-60.9f, -180, -180));
                break;

            case ElementType.Raiz03:
                type = ElementType.Raiz03Cortada;
                if (collider != null) collider.isTrigger = true;
                ParticleManager.Instance.playRootCut(transform.position + Vector3.up * 0.4f, Quaternion.Euler(-60.9f, -180, -180));
                break;

            // cut only turns the totem on; nothing here turns it back off.
            case ElementType.TotemOff:
                type = ElementType.TotemOn;
                break;

            // Stones, bridge stones, mushrooms, the on totem and already cut pieces keep their
            // type, so a second cut does nothing.
            default:
                break;
        }

        // Reassigned even when the type did not change, so it always matches type.
        sprite.sprite = this.spriteList[(int)type];
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            // cut never changes a stone's type, so running it first leaves the stone check below
            // unaffected.
            cut();

            if (type == ElementType.Pedra01 || type == ElementType.Pedra02 || type == ElementType.Pedra03)
            {
                // Ray goes from the element toward the sword's collider, unlimited in length, and
                // hits only the PlayerAttack layer; without a hit the sword is not reflected.
                if (Physics.Raycast(transform.position, (Player.Instance.swordModel.collider.position - transform.position).normalized, out RaycastHit hit, Mathf.Infinity, LayerMask.GetMask("PlayerAttack")))
                {
                    Player.Instance.reflectSword(hit.point);
                }
            }
        }
    }
}
