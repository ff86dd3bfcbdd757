/*
 * Tests command sequences and main-thread routing on a hand-built InjectionBinder with a
 * SignalCommandBinder, which xUnit rebuilds for each test through the constructor. The first test
 * counts DoneSignal dispatches to show that a sequence waits on a retained step, goes on when it
 * is released, and stops when it fails. The second routes two actions from a worker thread. They
 * run only after the router's initialize command, one per frame, on the main thread.
 */
using System.Collections.Generic;
using System.Threading;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Common
{
    [Collection("Engine")]
    public class CommandBaseTests
    {
        public class StartSignal : Signal { }
        public class DoneSignal : Signal { }

        /// <summary>
        /// Retain holds the sequence at this step. The static Running lets the test reach the
        /// running instance and fail it.
        /// </summary>
        public class RetainedStep : TimedCommand
        {
            public static RetainedStep Running;

            protected override void OnExecute()
            {
                Retain();
                Running = this;
            }
        }

        private readonly InjectionBinder Binder = new InjectionBinder();
        private readonly ICommandBinder Commands;

        public CommandBaseTests()
        {
            // The binder is bound to itself so the command binder can receive it, and
            // ToInject(false) keeps it from being injected into.
            Binder.Bind<IInjectionBinder>().ToValue(Binder).ToInject(false);
            Binder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            Binder.Bind<ChannelLogger>().Bind<ChannelLoggerServer>().To<ChannelLoggerServer>().ToSingleton();
            Binder.Bind<StartSignal>().ToSingleton();
            Binder.Bind<DoneSignal>().ToSingleton();
            Commands = Binder.GetInstance<ICommandBinder>();
        }

        [Fact]
        public void ASequenceGoesOnWhenItsTimedStepReleasesAndStopsWhenItFails()
        {
            var gats = new GatsInitializer();
            Binder.Bind<GatsInitializer>().ToValue(gats).ToInject(false);
            // done stays at 0 until gats.CompleteSignal fires, which releases the wait step so the
            // next step dispatches DoneSignal once.
            Commands.Bind<StartSignal>().To<WaitForGatsCommand>().To<DispatchSignalCommand<DoneSignal>>().InSequence();
            int done = 0;
            Binder.GetInstance<DoneSignal>().AddListener(() => done++);

            Binder.GetInstance<StartSignal>().Dispatch();
            Assert.Equal(0, done);
            gats.CompleteSignal.Dispatch();
            Assert.Equal(1, done);

            // Failing the retained step must keep the DoneSignal step from running, so done stays
            // at 1.
            Commands.Bind<StartSignal>().To<RetainedStep>().To<DispatchSignalCommand<DoneSignal>>().InSequence();
            Binder.GetInstance<StartSignal>().Dispatch();
            RetainedStep.Running.Fail();
            Assert.Equal(1, done);
        }

        [Fact]
        public void ActionsRoutedFromAnotherThreadRunOnTheMainThreadOnePerFrameInOrder()
        {
            Binder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
            Binder.Bind<IActionRouter>().To<MainThreadActionRouter>().ToSingleton();
            Commands.Bind<StartSignal>().To<InitializeMainThreadActionRouterCommand>();
            var router = Binder.GetInstance<IActionRouter>();
            int mainThread = Thread.CurrentThread.ManagedThreadId;
            var ran = new List<int>();
            var worker = new Thread(() =>
            {
                router.RouteActionToMainThread(() => ran.Add(1));
                router.RouteActionToMainThread(() => ran.Add(Thread.CurrentThread.ManagedThreadId == mainThread ? 2 : -2));
            });
            worker.Start();
            // Join makes sure both actions are queued before any frame runs.
            worker.Join();
            try
            {
                // A frame before the initialize command runs neither action.
                EngineLoop.RunFrame();
                Assert.Empty(ran);

                Binder.GetInstance<StartSignal>().Dispatch();
                // The initialize command runs the first queued action at once. The second waits
                // for the next frame and records 2 only on the main thread, -2 otherwise.
                Assert.Equal(new[] { 1 }, ran);
                EngineLoop.RunFrame();
                Assert.Equal(new[] { 1, 2 }, ran);
            }
            finally
            {
                // Destroy takes effect at the end of a frame, hence the extra frame, so the runner
                // object doesn't carry over into later tests.
                Object.Destroy(GameObject.Find("RoutineRunner"));
                EngineLoop.RunFrame();
            }
        }
    }
}
