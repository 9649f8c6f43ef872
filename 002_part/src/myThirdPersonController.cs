/// <summary>
/// Adds nothing to ThirdPersonController; NetworkCharacter syncs its character state.
/// </summary>
public class myThirdPersonController : ThirdPersonController
{
}
