using DraronexFramework.MVC;

/// <summary>
/// Puts everything a run changed back to where a new run starts: run state, stack, creatures,
/// camera and screens.
/// </summary>
public class DoResetGame : Command
{
    public GameController gameController;

    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        gameController.Reset();

        // The holder is detached first, so clearing the stack it hangs on does not take it along.
        creatureHolder.Reset();
        blockHolder.Reset();
        creatureManager.Reset();
        Creature.Scale = 1f;

        snapFitCamera.Reset();

        ui.Reset();
        ui.titleUI.Reset();
    }
}
