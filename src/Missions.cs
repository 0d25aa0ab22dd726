/// <summary>
/// One mission of a level: its type, the timer length for TimeTrial and the damage limit for Damage.
/// </summary>
public class Missions
{
    public enum name { Parking, TimeTrial, Damage, Police }

    public name type;
    public float time;
    public float damage;

    public Missions(name type, float time, float damage)
    {
        this.type = type;
        this.time = time;
        this.damage = damage;
    }
}
