/*
 * Creates creatures from the current theme's prefabs and tracks them in three lists: animated
 * ones, ones switched to the static form, and sad ones. A creature moves from the dynamic list to
 * the static list only through MakeStaticCreature, oldest first, and static creatures are
 * destroyed in that same order. The lists are created in Awake, so the other members depend on
 * Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatureManager : MonoBehaviour
{
    public DataManager dataManager;

    List<Creature> dynamicCreatures;
    List<Creature> staticCreatures;
    List<Creature> sadCreatues;

    void Awake()
    {
        dynamicCreatures = new List<Creature>();
        staticCreatures = new List<Creature>();
        sadCreatues = new List<Creature>();
    }

    public void Reset()
    {
        // Every tracked object is destroyed before the lists are cleared, so no list is modified
        // while it is being iterated.
        foreach (Creature creature in dynamicCreatures)
            creature.Destroy();
        foreach (Creature creature in staticCreatures)
            creature.Destroy();
        foreach (Creature creature in sadCreatues)
            creature.Destroy();
        dynamicCreatures.Clear();
        staticCreatures.Clear();
        sadCreatues.Clear();
    }

    public float DynamicCreatureCount
    {
        get
        {
            return dynamicCreatures.Count;
        }
    }

    public float StaticCreatureCount
    {
        get
        {
            return staticCreatures.Count;
        }
    }

    /// <summary>
    /// Sad creatures are not included in this count.
    /// </summary>
    public float CreatureCount
    {
        get
        {
            return DynamicCreatureCount + StaticCreatureCount;
        }
    }

    public Creature GenerateDynamicCreature()
    {
        Creature creature = Instantiate(GameController.Instance.CurrentTheme.CreaturePrefab).GetComponent<Creature>();
        dynamicCreatures.Add(creature);
        return creature;
    }

    public Creature GenerateSadCreature()
    {
        Creature creature = Instantiate(GameController.Instance.CurrentTheme.CreatureSadPrefab).GetComponent<Creature>();
        sadCreatues.Add(creature);
        return creature;
    }

    public void DestroySadCreature(Creature creature)
    {
        sadCreatues.Remove(creature);
        creature.Destroy();
    }

    public void MakeStaticCreature()
    {
        // Takes the earliest generated dynamic creature that is still in the list; an empty list
        // throws.
        Creature creature = dynamicCreatures[0];
        creature.SetQuality(CreatureQuality.Static);
        dynamicCreatures.Remove(creature);
        staticCreatures.Add(creature);
    }

    public void DestroyStaticCreature()
    {
        // Uses the same oldest-first rule for static creatures; an empty list throws.
        Creature creature = staticCreatures[0];
        staticCreatures.Remove(creature);
        Destroy(creature.gameObject);
    }
}
