// Stand-in for StrangeIoC strange.extensions.command.impl.Command: a command that may Retain itself until Release, or Fail its sequence.
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace strange.extensions.command.impl
{
    public class Command
    {
        private bool executing;
        private bool finished;

        [Inject]
        public ICommandBinder commandBinder { get; set; }

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public bool retain { get; private set; }

        public bool cancelled { get; private set; }

        internal CommandBinder.Run Run { get; set; }

        public virtual void Execute()
        {
            // Throws NotImplementedException here, while StrangeIoC's Command throws a
            // CommandException (EXECUTE_OVERRIDE).
            throw new System.NotImplementedException(GetType().FullName + " must override Execute.");
        }

        public virtual void Retain()
        {
            retain = true;
        }

        public virtual void Release()
        {
            retain = false;
            if (!executing)
            {
                Finish();
            }
        }

        public virtual void Fail()
        {
            Run?.Stop();
            Release();
        }

        public virtual void Cancel()
        {
            cancelled = true;
            // Cancel here also fails the command, which stops its sequence; StrangeIoC's Cancel
            // only sets cancelled.
            Fail();
        }

        internal bool ExecuteAndCheckDone()
        {
            executing = true;
            try
            {
                Execute();
            }
            catch
            {
                Run?.Stop();
                throw;
            }
            finally
            {
                executing = false;
            }
            if (!retain)
            {
                Finish();
            }
            return finished;
        }

        private void Finish()
        {
            if (finished || Run == null)
            {
                return;
            }
            finished = true;
            Run.Finished(this);
        }
    }
}
