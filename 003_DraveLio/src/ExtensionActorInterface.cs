/// <summary>
/// An actor a skill summons for its caster (a supporter or a wall). The caster's
/// ExtensionActorManager keeps them; the skill that summoned one ends it with SetDisappear.
/// </summary>
public interface ExtensionActorInterface
{
	SkillInfo GetSkillInfo();
	void SetParentSkillInfo(SkillInfo _cSkillInfo);
	void SetDisappear();
}
