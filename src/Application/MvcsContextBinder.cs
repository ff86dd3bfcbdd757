using BravoNor.Swrve;
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Application
{
    /// <summary>Extension of MVCSContext that automates
    /// the Strange-specific binding of <see cref="CrossContext.injectionBinder"/>, as well as
    /// <see cref="MVCSContext.mediationBinder"/> and <see cref="MVCSContext.commandBinder"/>.
    /// 
    /// Override the virtual methods to bind each component.
    /// </summary>
    public class MvcsContextBinder
    {
        public MvcsContextBinder()
        {
        }

        /// <summary>
        /// Automatically calls the BindInjections(), BindMediators(), and BindCommands().
        /// All three components can be bound, some (or all) of which can be overriden.
        /// </summary>
        /// <param name="context">context to automatically bind</param>
        public void Bind(MVCSContext context) 
		{
			// Order matters: injections are bound before mediators and commands, which resolve
			// their dependencies through them.
			BindInjections(context.injectionBinder);
			BindMediators(context.mediationBinder);
			BindCommands(context.commandBinder);
		}

		/// <summary>
		/// The base versions bind nothing, so a subclass only overrides the parts it needs.
		/// </summary>
		public virtual void BindInjections(IInjectionBinder injectionBinder)
		{
		}

		public virtual void BindMediators(IMediationBinder mediationBinder)
        {
        }

        public virtual void BindCommands(ICommandBinder commandBinder)
        {
        }
    }
}
