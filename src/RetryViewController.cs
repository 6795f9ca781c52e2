/*
 * Pass-through view that switches to the in-game view as soon as it starts, restarting a round.
 */
using UnityEngine;

namespace Panel {
public class RetryViewController : ViewBase {

    public override ViewType ViewType {
        get { return ViewType.Retry; }
    }

    public override string SID {
        get { return string.Empty; }
    }

    protected override void Start() {
        base.Start();

        ChangeView(ViewType.InGame);
    }
}
}
