/*
 * Hold a shape property value and record each change as an undoable step in the model of the shape
 * that owns it. ShapeValue<T> inherits its storage and recording from RevertibleValue<T> and takes
 * the owner's Model as the recording area. ShapeValueSt<T> keeps the value in the struct but
 * writes through a caller-supplied SetShapeValue<T> delegate, and adds a redo/undo pair to the
 * area's ModifyCommand or LazyCommand. With a null owner both types still set the value,
 * optionally log a warning, and pass a null area, so nothing is recorded.
 */
using System;
using System.Collections.Generic;
using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
    public class ShapeValue<T> : RevertibleValue<T> {
        public ShapeValue() { }
        public ShapeValue(T def) : base(def) { }
        /// <summary>
        /// The owner's Model is the area that records the change; a null owner means the value is
        /// set without being recorded.
        /// </summary>
        public void SetValue(IShape owner, T value, bool logOwnerWarning = true) {
            Shape.NotModifyShapeEverInModel(owner);
            if (owner == null) {
                if (logOwnerWarning) LogModel.LogWarn("ShapeValue.SetValue with null owner.");
                SetRevertibleValue(null, value);
            } else {
                SetRevertibleValue(owner.Model, value);
            }
        }
        /// <summary>
        /// Same as SetValue but goes through the lazy path of the base class.
        /// </summary>
        public void SetLazyValue(IShape owner, T value, bool logOwnerWarning = true) {
            Shape.NotModifyShapeEverInModel(owner);
            if (owner == null) {
                if (logOwnerWarning) LogModel.LogWarn("ShapeValue.SetLazyValue with null owner.");
                SetRevertibleLazyValue(null, value);
            } else {
                SetRevertibleLazyValue(owner.Model, value);
            }
        }
    }

    /// <summary>
    /// 本类使用struct
    ///  为了解决效率问题：因为SetShapeValue需要闭包，但闭包使用了堆内存，使用一个RevertibleValue引起一个闭包的开销，导致GC加重。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public struct ShapeValueSt<T> {
        T _value;

        public ShapeValueSt(T def) {
            _value = def;
        }
        public ShapeValueSt(ShapeValueSt<T> t) {
            _value = t._value;
        }
        public static implicit operator T(ShapeValueSt<T> rv) {
            return rv._value;
        }
        public T Value {
            get { return _value; }
        }
        [Obsolete("Only called in Shape.SetXXXInner function")]
        public void SetValueInner(T value) {
            _value = value;
        }
        /// <summary>
        /// Writing happens only through funSet, so funSet must store the new value back into the
        /// shape's field for _value to change.
        /// </summary>
        public void SetValue(IShape owner, SetShapeValue<T> funSet,T value,bool logOwnerWarning = true) {
            Shape.NotModifyShapeEverInModel(owner);
            if (owner == null) {
                if (logOwnerWarning) LogModel.LogWarn("ShapeValue.SetValue with null owner.");
                SetRevertibleValue(null, funSet, value);
            } else {
                SetRevertibleValue(owner.Model, funSet, value);
            }
        }
        /// <summary>
        /// Value types are compared with the default equality comparer and reference types by
        /// identity, so an equal but distinct object still counts as a change. An unchanged value
        /// returns before anything is recorded or written.
        /// </summary>
        public void SetRevertibleValue(IRevertibleArea ra, SetShapeValue<T> funSet, T value) {
            if(typeof(T).IsValueType) {
                var compareObj = EqualityComparer<T>.Default;
                if (compareObj.Equals(_value, value)) return;
            }//end of is ValueType
            else {
                if ((object)_value == (object)value) return; 
            }
            // No area, or an area without a ModifyCommand, means the value is written but cannot
            // be undone.
            Command command = ra == null ? null : ra.ModifyCommand;
            if (command != null) {
                // The old value is captured before funSet runs, so the undo delegate restores the
                // value held at call time, while the redo delegate writes the new one again.
                T oldValue = _value;
                command.AddChange(() => funSet.Invoke(value), () => {
                    funSet.Invoke(oldValue);
                });
            }
            funSet.Invoke(value);
        }
        public void SetLazyValue(IShape owner, SetShapeValue<T> funSet, T value, bool logOwnerWarning = true) {
            Shape.NotModifyShapeEverInModel(owner);
            if (owner == null) {
                if (logOwnerWarning) LogModel.LogWarn("ShapeValue.SetLazyValue with null owner.");
                SetRevertibleLazyValue(null, funSet, value);
            } else {
                SetRevertibleLazyValue(owner.Model, funSet,value);
            }
        }
        /// <summary>
        /// Unlike SetRevertibleValue, this compares reference types with the default equality
        /// comparer as well, and records into LazyCommand instead of ModifyCommand.
        /// </summary>
        public void SetRevertibleLazyValue(IRevertibleArea ra, SetShapeValue<T> funSet, T value) {
            var compareObj = EqualityComparer<T>.Default;
            if (compareObj.Equals(_value, value)) return;
            Command command = ra == null ? null : ra.LazyCommand;
            if (command != null) {
                T oldValue = _value;
                command.AddChange(() => funSet.Invoke(value), () => { funSet.Invoke(oldValue); });
            }
            funSet.Invoke(value);
        }
    }
}
