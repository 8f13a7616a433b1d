// Stand-in for UniRx: thin joins that hand the work on to System.Reactive.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using Rx = System.Reactive.Linq.Observable;
using UnityEngine;
using UnityEngine.UI;

namespace UniRx;

public struct Unit { }

/// <summary>
/// Only OnNext and Subscribe exist here; the UniRx Subject also has OnCompleted and OnError.
/// </summary>
public class Subject<T> : IObservable<T> {
    readonly System.Reactive.Subjects.Subject<T> subject = new();
    public void OnNext(T value) => subject.OnNext(value);
    public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
}

public class ReactiveProperty<T> : IObservable<T> {
    readonly BehaviorSubject<T> subject = new(default);
    public T Value {
        get => subject.Value;
        set { if (!Equals(value, subject.Value)) subject.OnNext(value); }
    }
    public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
}

public class IntReactiveProperty : ReactiveProperty<int> { }
public class BoolReactiveProperty : ReactiveProperty<bool> { }

public class CompositeDisposable : List<IDisposable> {
    public new void Clear() { ForEach(d => d.Dispose()); base.Clear(); }
}

public static class Observable {
    public static T AddTo<T>(this T d, CompositeDisposable c) where T : IDisposable { c.Add(d); return d; }
    public static IObservable<T> Where<T>(this IObservable<T> s, Func<T, bool> f) => Rx.Where(s, f);
    public static IObservable<T> Take<T>(this IObservable<T> s, int n) => Rx.Take(s, n);
    public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> s, GameObject go) =>
        Rx.TakeUntil(s, Rx.FromEvent(h => go.disabled += h, h => go.disabled -= h));
    public static IObservable<Unit> OnClickAsObservable(this Button b) => b.onClick;
    public static IObservable<float> OnValueChangedAsObservable(this Slider s) => s.onValueChanged;
}
