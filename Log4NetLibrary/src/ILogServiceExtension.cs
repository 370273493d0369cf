/*
 * Extension methods that build a text record from the current call stack plus serialized values
 * and send it through any ILogService. Each one captures a StackTrace, walks a bounded number of
 * frames, and appends DeclaringType.Method pairs joined by arrows, then adds Json.NET output or
 * the exception text. Method-call and return records go to Debug and exception records go to
 * Error, so whether they appear depends on the levels the logger has enabled.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace Log4NetLibrary
{
    public static class ILogServiceExtension
    {
        /// <summary>
        /// 记录方法
        /// </summary>
        public static void LogMethodDebug(this ILogService log, params object[] param)
        {
            StringBuilder methodBuild = new StringBuilder();
            methodBuild.Append("函数调用：   ");

            var stack = new StackTrace();
            if (stack.FrameCount > 0)
            {
                var count = stack.FrameCount;
                if (stack.FrameCount > 5)
                {
                    count = 5;
                }
                // Frame 0 is this method, so starting at 1 lists only callers; with count capped
                // at 5, a stack of ten frames yields frames 1 to 4, the four nearest callers.
                for (var i = 1; i < count; i++)
                {
                    MethodBase method = stack.GetFrame(i).GetMethod();
                    methodBuild.Append(string.Format("{0}.{1}->", method.DeclaringType.Name, method.Name));
                }
                //方法参数
                methodBuild.AppendLine("参数值:");
                // Each argument is serialized on its own line, and a null argument serializes as
                // the JSON literal null.
                foreach (var item in param)
                {
                    methodBuild.AppendLine(JsonConvert.SerializeObject(item));
                }
            }

            log.Debug(methodBuild.ToString());
        }

        /// <summary>
        /// 记录方法返回值
        /// </summary>
        public static void LogReturnDebug(this ILogService log, object param)
        {
            StringBuilder methodBuild = new StringBuilder();
            methodBuild.Append("函数返回：   ");

            var stack = new StackTrace();
            if (stack.FrameCount > 0)
            {
                var count = stack.FrameCount;
                if (stack.FrameCount > 2)
                {
                    count = 2;
                }
                // With count capped at 2, only frame 1 is written, which is the method that called
                // LogReturnDebug.
                for (var i = 1; i < count; i++)
                {
                    MethodBase method = stack.GetFrame(i).GetMethod();
                    methodBuild.Append(string.Format("{0}.{1}->", method.DeclaringType.Name, method.Name));
                }
                //返回值
                methodBuild.AppendLine("返回值:");
                methodBuild.AppendLine(JsonConvert.SerializeObject(param));
            }

            log.Debug(methodBuild.ToString());
        }


        public static void LogException(this ILogService log, Exception ex)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("代码异常");

            var stack = new StackTrace();
            if (stack.FrameCount > 0)
            {
                builder.AppendFormat("{0}：", ex.Message);

                //最多输出5层日志
                var count = stack.FrameCount;
                if (stack.FrameCount > 5)
                {
                    count = 5;
                }
                // Starting at 0 includes LogException itself; these frames show where logging was
                // called, while ex.StackTrace below shows where the exception was thrown.
                for (var i = 0; i < count; i++)
                {
                    MethodBase method = stack.GetFrame(i).GetMethod();
                    builder.AppendFormat("{0}.{1}->", method.DeclaringType.Name, method.Name);
                }
            }
            builder.AppendLine(string.Format("{0},{1}", ex.Message, ex.StackTrace));

            log.Error(builder.ToString());
        }
    }
}
