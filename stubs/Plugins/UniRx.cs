// Stand-in for the UniRx plug-in (Reactive Extensions for Unity): subjects, the operators the game chains, coroutines and
// WWW requests as observables, ObservableMonoBehaviour. They work for real on System.IObservable/IObserver;
// coroutines run on a hidden dispatcher object that the engine's frame loop steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace UniRx
{
	/// <summary>The value of an observable that only tells that something happened.</summary>
	public struct Unit
	{
		public static readonly Unit Default = new Unit();
	}

	/// <summary>Hands each value it is given to every observer subscribed at that time.</summary>
	public sealed class Subject<T> : IObservable<T>, IObserver<T>
	{
		private readonly List<IObserver<T>> m_observers = new List<IObserver<T>>();
		private bool m_stopped;
		private Exception m_error;

		public void OnNext(T value)
		{
			if (m_stopped) return;
			foreach (IObserver<T> o in m_observers.ToArray()) o.OnNext(value);
		}

		public void OnError(Exception error)
		{
			if (m_stopped) return;
			m_stopped = true;
			m_error = error;
			IObserver<T>[] observers = m_observers.ToArray();
			m_observers.Clear();
			foreach (IObserver<T> o in observers) o.OnError(error);
		}

		public void OnCompleted()
		{
			if (m_stopped) return;
			m_stopped = true;
			IObserver<T>[] observers = m_observers.ToArray();
			m_observers.Clear();
			foreach (IObserver<T> o in observers) o.OnCompleted();
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			if (m_stopped)
			{
				if (m_error != null) observer.OnError(m_error); else observer.OnCompleted();
				return new AnonymousDisposable(null);
			}
			m_observers.Add(observer);
			return new AnonymousDisposable(() => m_observers.Remove(observer));
		}
	}

	/// <summary>Holds disposables and disposes them together.</summary>
	public sealed class CompositeDisposable : IDisposable
	{
		private readonly List<IDisposable> m_items = new List<IDisposable>();
		private bool m_disposed;

		public int Count { get { return m_items.Count; } }

		public void Add(IDisposable item)
		{
			if (m_disposed) { item.Dispose(); return; }
			m_items.Add(item);
		}

		public void Dispose()
		{
			if (m_disposed) return;
			m_disposed = true;
			IDisposable[] items = m_items.ToArray();
			m_items.Clear();
			foreach (IDisposable d in items) d.Dispose();
		}
	}

	/// <summary>A request that ended with an error, as ObservableWWW reports it.</summary>
	public class WWWErrorException : Exception
	{
		public WWW WWW { get; private set; }
		public WWWErrorException(WWW www) : base(www.error) { WWW = www; }
	}

	/// <summary>A MonoBehaviour whose frames can be observed.</summary>
	public class ObservableMonoBehaviour : MonoBehaviour
	{
		private Subject<Unit> m_update;

		public virtual void Update()
		{
			if (m_update != null) m_update.OnNext(Unit.Default);
		}

		public IObservable<Unit> UpdateAsObservable()
		{
			return m_update ?? (m_update = new Subject<Unit>());
		}
	}

	public static class ObservableExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source)
		{
			return source.Subscribe(new AnonymousObserver<T>(null, null, null));
		}
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, null, null));
		}
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, null, onCompleted));
		}
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, onError, null));
		}
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, onError, onCompleted));
		}
	}

	public static class DisposableExtensions
	{
		/// <summary>Adds the disposable to the container, to be disposed with it.</summary>
		public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
		{
			container.Add(disposable);
			return disposable;
		}
	}

	public static class Observable
	{
		/// <summary>Runs the coroutine when subscribed; gives Unit when it ends (and at each yield if asked), then completes.</summary>
		public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine, bool publishEveryYield = false)
		{
			return new AnonymousObservable<Unit>(observer =>
			{
				IEnumerator routine = coroutine();
				Action onYield = publishEveryYield ? () => observer.OnNext(Unit.Default) : (Action)null;
				return Dispatcher.Run(routine, onYield, () => { if (!publishEveryYield) observer.OnNext(Unit.Default); observer.OnCompleted(); }, observer.OnError);
			});
		}

		/// <summary>Runs the coroutine when subscribed, handing it the observer that it sends its values to.</summary>
		public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine)
		{
			return new AnonymousObservable<T>(observer =>
			{
				StopFlag flag = new StopFlag();
				IObserver<T> guarded = new AnonymousObserver<T>(
					v => { if (!flag.stopped) observer.OnNext(v); },
					e => { if (!flag.stopped) observer.OnError(e); },
					() => { if (!flag.stopped) observer.OnCompleted(); });
				IDisposable run = Dispatcher.Run(coroutine(guarded), null, null, guarded.OnError);
				return new AnonymousDisposable(() => { flag.stopped = true; run.Dispose(); });
			});
		}

		/// <summary>Gives each item of the sequence at once, then completes.</summary>
		public static IObservable<T> ToObservable<T>(this IEnumerable<T> source)
		{
			return new AnonymousObservable<T>(observer =>
			{
				foreach (T item in source) observer.OnNext(item);
				observer.OnCompleted();
				return new AnonymousDisposable(null);
			});
		}

		public static IObservable<R> Select<T, R>(this IObservable<T> source, Func<T, R> selector)
		{
			return new AnonymousObservable<R>(observer => source.Subscribe(new AnonymousObserver<T>(
				v => observer.OnNext(selector(v)), observer.OnError, observer.OnCompleted)));
		}

		public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
		{
			return new AnonymousObservable<T>(observer => source.Subscribe(new AnonymousObserver<T>(
				v => { if (predicate(v)) observer.OnNext(v); }, observer.OnError, observer.OnCompleted)));
		}

		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
		{
			return new AnonymousObservable<T>(observer => source.Subscribe(new AnonymousObserver<T>(
				v => { onNext(v); observer.OnNext(v); }, observer.OnError, observer.OnCompleted)));
		}

		/// <summary>Subscribes to the observable that the selector makes of each value and hands on all their values;
		/// completes when the source and every one of them have completed.</summary>
		public static IObservable<R> SelectMany<T, R>(this IObservable<T> source, Func<T, IObservable<R>> selector)
		{
			return new AnonymousObservable<R>(observer =>
			{
				CompositeDisposable all = new CompositeDisposable();
				int running = 1;
				Action oneEnded = () => { if (--running == 0) observer.OnCompleted(); };
				all.Add(source.Subscribe(new AnonymousObserver<T>(v =>
				{
					running++;
					all.Add(selector(v).Subscribe(new AnonymousObserver<R>(observer.OnNext, observer.OnError, oneEnded)));
				}, observer.OnError, oneEnded)));
				return all;
			});
		}
	}

	/// <summary>WWW requests as observables: the request starts when subscribed.</summary>
	public static class ObservableWWW
	{
		/// <summary>The text of the answer, or a WWWErrorException.</summary>
		public static IObservable<string> Get(string url)
		{
			return new AnonymousObservable<string>(observer =>
			{
				WWW www = new WWW(url);
				return Dispatcher.Run(WaitFor(www), null, () =>
				{
					if (!string.IsNullOrEmpty(www.error)) { observer.OnError(new WWWErrorException(www)); return; }
					observer.OnNext(www.text);
					observer.OnCompleted();
				}, observer.OnError);
			});
		}

		/// <summary>The finished request itself, whose error the subscriber reads.</summary>
		public static IObservable<WWW> GetWWW(string url)
		{
			return new AnonymousObservable<WWW>(observer =>
			{
				WWW www = new WWW(url);
				return Dispatcher.Run(WaitFor(www), null, () =>
				{
					observer.OnNext(www);
					observer.OnCompleted();
				}, observer.OnError);
			});
		}

		private static IEnumerator WaitFor(WWW www)
		{
			yield return www;
		}
	}

	internal sealed class StopFlag
	{
		public bool stopped;
	}

	internal sealed class AnonymousDisposable : IDisposable
	{
		private Action m_dispose;
		public AnonymousDisposable(Action dispose) { m_dispose = dispose; }
		public void Dispose()
		{
			Action d = m_dispose;
			m_dispose = null;
			if (d != null) d();
		}
	}

	internal sealed class AnonymousObservable<T> : IObservable<T>
	{
		private readonly Func<IObserver<T>, IDisposable> m_subscribe;
		public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { m_subscribe = subscribe; }
		public IDisposable Subscribe(IObserver<T> observer) { return m_subscribe(observer); }
	}

	/// <summary>Hands values on until it has completed or failed; with no error handler, an error is thrown on.</summary>
	internal sealed class AnonymousObserver<T> : IObserver<T>
	{
		private readonly Action<T> m_onNext;
		private readonly Action<Exception> m_onError;
		private readonly Action m_onCompleted;
		private bool m_stopped;

		public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			m_onNext = onNext;
			m_onError = onError;
			m_onCompleted = onCompleted;
		}

		public void OnNext(T value) { if (!m_stopped && m_onNext != null) m_onNext(value); }

		public void OnError(Exception error)
		{
			if (m_stopped) return;
			m_stopped = true;
			if (m_onError == null) ExceptionDispatchInfo.Capture(error).Throw();
			m_onError(error);
		}

		public void OnCompleted()
		{
			if (m_stopped) return;
			m_stopped = true;
			if (m_onCompleted != null) m_onCompleted();
		}
	}

	/// <summary>The hidden object that the observables' coroutines run on; it lives across scenes.</summary>
	internal sealed class Dispatcher : MonoBehaviour
	{
		private static Dispatcher Get()
		{
			Dispatcher d = FindObjectOfType<Dispatcher>();
			if (d != null) return d;
			GameObject go = new GameObject("MainThreadDispatcher");
			DontDestroyOnLoad(go);
			return go.AddComponent<Dispatcher>();
		}

		/// <summary>Starts the routine; disposing stops it. onYield runs at each yield, onEnd when it has ended,
		/// onError with what the routine threw.</summary>
		public static IDisposable Run(IEnumerator routine, Action onYield, Action onEnd, Action<Exception> onError)
		{
			StopFlag flag = new StopFlag();
			Dispatcher d = Get();
			Coroutine c = d.StartCoroutine(Wrap(routine, onYield, onEnd, onError, flag));
			return new AnonymousDisposable(() =>
			{
				flag.stopped = true;
				if (d != null) d.StopCoroutine(c);
			});
		}

		private static IEnumerator Wrap(IEnumerator routine, Action onYield, Action onEnd, Action<Exception> onError, StopFlag flag)
		{
			while (!flag.stopped)
			{
				bool moved;
				Exception error = null;
				try { moved = routine.MoveNext(); }
				catch (Exception e) { moved = false; error = e; }
				if (error != null) { onError(error); yield break; }
				if (!moved) break;
				if (onYield != null) onYield();
				yield return routine.Current;
			}
			if (!flag.stopped && onEnd != null) onEnd();
		}
	}
}

namespace UniRx.Triggers
{
	// The game's files only name this namespace (which another assembly shows only when it holds a type);
	// its members are not used, so it holds the plug-in's extension class, empty.
	public static class ObservableTriggerExtensions
	{
	}
}
