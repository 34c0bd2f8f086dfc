/*
 * Plain holder for a gem, a gem piece and a count.
 */
using UnityEngine;
using Client;
using UI;
using Net;
namespace Client.Data
{
    public class GemStoneSelectItemData
    {
        public GemStone stoneData;
        public Item _GemPiece;
        public int count;
    }
}
