/// <summary>
/// The tutorial's steps in order; a step's name is also its hint's language key.
/// </summary>
public enum TutorialSteps
{
    none,
    step_clickPlay,
    step_pressArrowBtn,
    end
}
