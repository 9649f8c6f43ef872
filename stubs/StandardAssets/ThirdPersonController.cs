// Stand-in for Unity's standard-asset ThirdPersonController: only the character state that the tag
// game's scripts read and write. No character movement.
public enum CharacterState
{
    Idle = 0,
    Walking = 1,
    Trotting = 2,
    Running = 3,
    Jumping = 4,
}

public class ThirdPersonController : UnityEngine.MonoBehaviour
{
    public CharacterState _characterState;
}
