/*
 * Adds no members; it only names Table<LoveNoteData> as its own type.
 */
using UnityEngine;

public class LoveNote : Table<LoveNoteData>
{}
