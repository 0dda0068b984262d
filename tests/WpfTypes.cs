using System;
using System.Reflection;
using System.Reflection.Emit;

namespace 경쟁사분석기.Tests
{
    /// <summary>
    /// Mono에는 WPF가 없습니다. 테스트가 부르는 클래스의 WPF 형식 필드를 Mono가 놓을 수 있게, 그 형식만 가진
    /// 어셈블리를 줍니다: Module_Main의 빈 Window, OnlineMainViewModel의 Color(FromRgb는 기본값을 돌려줌).
    /// 그 값 자체는 테스트에서 쓰이지 않습니다.
    /// </summary>
    static class WpfTypes
    {
        static AssemblyBuilder framework;
        static AssemblyBuilder core;

        static WpfTypes()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                if (e.Name.StartsWith("PresentationFramework,"))
                {
                    if (framework == null)
                    {
                        framework = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run);
                        framework.DefineDynamicModule("PresentationFramework").DefineType("System.Windows.Window", TypeAttributes.Public).CreateType();
                    }
                    return framework;
                }
                if (e.Name.StartsWith("PresentationCore,"))
                {
                    if (core == null)
                    {
                        core = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
                        TypeBuilder color = core.DefineDynamicModule("PresentationCore").DefineType("System.Windows.Media.Color", TypeAttributes.Public | TypeAttributes.Sealed, typeof(ValueType));
                        ILGenerator il = color.DefineMethod("FromRgb", MethodAttributes.Public | MethodAttributes.Static, color, new[] { typeof(byte), typeof(byte), typeof(byte) }).GetILGenerator();
                        il.DeclareLocal(color);
                        il.Emit(OpCodes.Ldloc_0);
                        il.Emit(OpCodes.Ret);
                        color.CreateType();
                    }
                    return core;
                }
                return null;
            };
        }

        /// <summary>
        /// 처음 부를 때 위의 AssemblyResolve 처리기를 한 번 등록합니다.
        /// </summary>
        internal static void Register()
        {
        }
    }
}
