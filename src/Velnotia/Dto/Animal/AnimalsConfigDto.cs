/*
 * Per-animal combat stats and item rewards with chances, looked up by name; the Animals constants
 * give the names.
 */
using System.Collections.Generic;

namespace Velnotia.Dto.Animal
{
    public class AnimalsConfigDto
    {
        public List<AnimalDto> Animals;

        public AnimalDto GetAnimalDto(string name)
        {
            // Returns the first animal with that name, or null when there is none.
            return Animals.Find(x => x.Name == name);
        }
    }

    public class AnimalDto
    {
        public string Name;
        public int MaxHealth;
        public float Resistance;
        public float HitDamage;
        public float MaxAttackDistance;
        public List<SimpleItemChanceDto> Reward;
    }

    public static class Animals
    {
        public const string
            Diplodocus = "Diplodocus", Stegosaurus = "Stegosaurus", Compsognathus = "Compsognathus",
            Parazaurolof = "Parazaurolof", Velociraptor = "Velociraptor", TRex = "TRex";
    }
}
