/*
 * Stores the mail Id on a row for UIEmail's claim click.
 */
using UnityEngine;
public class UIEmailItem : MonoBehaviour {

    public int Id;
}
