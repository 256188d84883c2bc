using UnityEngine;

public class PersistentInfo : MonoBehaviour
{
    //Attribute icons, atr 1-5
    public Sprite[] atr;
}
