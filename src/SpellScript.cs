using UnityEngine;

public enum SpellDef
{
    /// <summary>
    /// None holds the empty slot on the left and so must stay first, with value 0.
    /// </summary>
    None, //puste miejsce po lewej
    WDSA,
    WSDA,
    WDAS,
    SAWD,
    SADW,
    DSAW,
    DAWS,
    DASW,
    ADSW,
    ADWS
}

public enum SpellType
{
    Fire,
    Wind,
    Water,
    Lightning,
    Physical
}

public class SpellScript : MonoBehaviour
{
    public SpellDef spellDefinition; //definicja czaru
    public SpellType spellType; //typ czaru
    public Rigidbody2D rig; //rigidbody czaru
    public int damage = 10; //uszkodzenia
    public int manaCost = 10; //koszt zadania
    public string text; //tekst do instrukcji

    private void Awake()
    {
        // Found in Awake, before any Cast that sets rig.position, so a Rigidbody2D must be on the
        // prefab.
        rig = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {

    }

    //wywoływanie czaru na pozycji gracza

    public virtual void Cast()
    {
        DestroySpell();
    }

    //czaru mogą odpaljać rekurencyjnie dzieci a to niszczy wszystkie połączone czary
    public virtual void DestroySpell()
    {
        Destroy(gameObject);
    }
}
