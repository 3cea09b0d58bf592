/*
 * Groups creatures under one transform that can be attached to a block's origin and later detached
 * back to the world origin with default rotation and scale.
 */
using UnityEngine;
using DG.Tweening;

public class CreatureHolder : MonoBehaviour
{
    public void Reset()
    {
        transform.parent = null;
        transform.position = Vector3.zero;
        transform.eulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;
    }
    Block target;

    public Block Target
    {
        get
        {
            return target;
        }

        set
        {
            target = value;
            // The value must be non-null, because its transform is read here.
            transform.parent = target.transform;
            transform.localPosition = Vector3.zero;
        }
    }

    Vector3 lastRotation;

    /// <summary>
    ///   새로운 크리쳐를 추가한다
    /// </summary>
    /// <param name="creature"></param>
    
    public void AddCreature(Creature creature)
    {
        creature.transform.parent = transform;
        creature.transform.localScale = Vector3.one;
        // Y is flattened to 0, and then the creature glides over 0.5 s toward its own direction
        // divided by Scale times a random 1.2 to 1.7. For example, from (3,0,4) with Scale 1 and a
        // factor of 1.5, it ends at (0.4,0,0.53).
        creature.transform.localPosition = new Vector3(creature.transform.localPosition.x, 0, creature.transform.localPosition.z);
        creature.transform.DOLocalMove(creature.transform.localPosition.normalized / (Creature.Scale * Random.Range(1.2f, 1.7f)), 0.5f).SetEase(Ease.InOutSine);
        // Cleared so that Creature.Update stops correcting rotation and scale; placement now
        // follows the holder.
        creature.ParentBlock = null;
    }
}
