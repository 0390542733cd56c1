/*
 * Does no work and reports no pending state, so its only effect is running the given callback on
 * completion through ActionUtil.Invoke.
 */
using System;
using UnityEngine;

namespace Asset.Operation
{
    /// <summary>
    /// 空的异步任务。
    /// </summary>
    public sealed class NullOperation : BaseAssetOperation
    {
        private Action callback;

        /// <summary>
        /// 创建空的异步任务实例。
        /// </summary>
        /// <param name="callback">任务完成之后回调</param>
        public NullOperation(Action callback)
        {
            this.callback = callback;
        }

        protected override void BeginOperation()
        {
        }

        protected override bool UpdateOperation()
        {
            // Always false, since nothing is ever started.
            return false;
        }

        protected override void CompleteOperation()
        {
            Util.ActionUtil.Invoke(callback);
        }
    }
}
