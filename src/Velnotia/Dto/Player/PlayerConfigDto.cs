/*
 * Player survival settings: maximum health, stamina use, health and stamina regeneration each with
 * an on switch, pause and speed, and hunger and thirst depletion with damage and its period.
 */
namespace Velnotia.Dto.Player
{
    public class PlayerConfigDto
    {
        public int MaxHealth;
        public float StaminaDepletionSpeed;
        public RegenerationDto HealthRegeneration;
        public RegenerationDto StaminaRegeneration;
        public DepletionDto HungerDepletion;
        public DepletionDto ThirstDepletion;
    }

    public class RegenerationDto
    {
        public bool IsEnabled;
        public float Pause;
        public float Speed;
    }

    public class DepletionDto
    {
        public float DepletionRate;
        public float Damage;
        public float DamagePeriod;
    }
}
