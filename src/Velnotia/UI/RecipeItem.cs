/*
 * Plain data for one recipe row: input and output names and sprites plus an amount, with ToString
 * giving a log line such as 3x Wood -> Plank.
 */
using UnityEngine;

namespace Velnotia.UI
{
    public class RecipeItem
    {
        public Sprite inputSprite, outputSprite;
        public string inputName, outputName;
        public int amount;

        public RecipeItem(string inputName, string outputName, Sprite inputSprite, Sprite outputSprite, int amount)
        {
            this.inputName = inputName;
            this.outputName = outputName;
            this.inputSprite = inputSprite;
            this.outputSprite = outputSprite;
            this.amount = amount;
        }

        public override string ToString()
        {
            return amount + "x " + inputName + " -> " + outputName;
        }
    }
}
