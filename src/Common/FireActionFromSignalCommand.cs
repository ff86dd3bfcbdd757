using strange.extensions.command.api;
using BravoNor.Application;
using System;

namespace BravoNor.Common
{
    /// <summary>
    /// This command will fire an Action given as a Injector. Mostly, it's used for the Default case
    /// on the StateMachineCommandBinder. (They cannot take Constructors). Please keep this in mind,
    /// This is the same functionality that StrangeIoC has with its own RoutineCommand. I don't want
    /// to fully switch to Strange IoC yet.
    /// </summary>
    public class FireActionFromSignalCommand : HeroesCommand {
		
		[Inject]
        public Action Action { private get; set; }

		/// <summary>
		/// Runs the injected Action synchronously. A missing binding fails here.
		/// </summary>
		public override void Execute()
        {
            Action ();
        }
    }
}
