/*
 * Reads hotkey rows of type pos_hotkey_new and turns them into display text, WPF key and modifier
 * pairs, and KeyBindings on the main window. Each lookup takes the first row whose hotkeyType
 * equals the enum value, and casts its stored keyValue and modifiers straight to Key and
 * ModifierKeys. The binding methods add to MainWindow.InputBindings. UnRegisterMainHotHey removes
 * bindings by matching their key and modifiers against rows reloaded from the database, so it
 * finds a binding only while the stored row still matches what was bound.
 */
using Cashier.Common.Util;
using Cashier.Model.DbEntity;
using System;
using System.Linq;
using System.Windows.Input;
using biz = Cashier.Service.Sys;
using Cashier.Data.DAL;
using Cashier.Model.Enums;
using System.Collections.Generic;
using System.Windows;
using Prism.Commands;
using Prism.Mvvm;

namespace Cashier.Main.Business.HotKey;

public class HotKeyManager
{
    /// <summary>
    /// A single static service shared by every call, used to read the shortcut on/off setting.
    /// </summary>
    private static readonly biz.DictionaryService _dictionaryService = new biz.DictionaryService();

    /// <summary>
    /// 获取快捷键拼接字符串（全局用的）
    /// </summary>
    /// <param name="lst"></param>
    /// <param name="hotKeyType"></param>
    /// <returns></returns>
    public static string GetHotKeyStr(List<pos_hotkey_new> lst, MivedorHotKeyType hotKeyType)
    {
        if(lst == null || lst.Count == 0)
        {
            return "";
        }
        // If several rows share a hotkeyType, only the first one is used.
        var hit = lst.Where(x => x.hotkeyType == (int)hotKeyType).FirstOrDefault();
        if(hit == null || string.IsNullOrWhiteSpace(hit.keyName))
        {
            return "";
        }
        // For example, a keyName of F2 gives "[F2]". An empty list, no matching row, or a blank
        // name gives an empty string.
        return "[" + hit.keyName + "]";
    }

    /// <summary>
    /// 获取是否启用快捷键配置
    /// </summary>
    /// <returns></returns>
    public static bool IsEnableHotKey()
    {
        var val = _dictionaryService.GetConfigValue("IsEnableShortcutKeys");
        // The IsEnableShortcutKeys entry is read on every call. How a missing or odd value turns
        // into a bool depends on ToBoolean.
        return val.ToBoolean();
    }

    public static Tuple<Key, ModifierKeys> GetKey(List<pos_hotkey_new> lst, MivedorHotKeyType hotKeyType)
    {
        if(lst == null || lst.Count == 0)
        {
            // (Key)0 is Key.None and (ModifierKeys)0 is ModifierKeys.None, so callers get a pair
            // rather than null when nothing matches.
            return Tuple.Create((Key)0, (ModifierKeys)0);
        }
        var hit = lst.Where(x => x.hotkeyType == (int)hotKeyType).FirstOrDefault();
        if(hit == null)
        {
            return Tuple.Create((Key)0, (ModifierKeys)0);
        }
        // The stored ints must hold WPF enum values. For example, modifiers 2 is
        // ModifierKeys.Control and 6 is Control plus Shift.
        ModifierKeys tempModifiers = (ModifierKeys)hit.modifiers;
        return Tuple.Create((Key)(hit.keyValue), tempModifiers);
    }

    /// <summary>
    /// 绑定主页面快捷键
    /// </summary>
    /// <param name="pos_Hotkeys"></param>
    /// <param name="hotKeyType"></param>
    /// <param name="command"></param>
    /// <param name="commandParameter"></param>
    public static void BindMainHotKey(List<pos_hotkey_new> pos_Hotkeys, MivedorHotKeyType hotKeyType, ICommand command, object commandParameter = null)
    {
        var key = GetKey(pos_Hotkeys, hotKeyType);
        // WPF checks the pair when it builds the KeyGesture and throws for combinations it does
        // not support, such as a plain letter key with no modifier.
        var gesture = new KeyGesture(key.Item1, key.Item2);
        var hotKeyBinding = new KeyBinding(command, gesture);
        if(commandParameter != null)
        {
            hotKeyBinding.CommandParameter = commandParameter;
        }
        // The binding goes on the main window, so it fires wherever focus is inside that window.
        // Each call adds another binding and does not replace an earlier one.
        Application.Current.MainWindow.InputBindings.Add(hotKeyBinding);
    }
    
    public static void BindMainHotKey(List<pos_hotkey_new> pos_Hotkeys, MivedorHotKeyType hotKeyType, Action action, Func<bool> CanExecuteCurrentCmd)
    {
        var key = GetKey(pos_Hotkeys, hotKeyType);
        var gesture = new KeyGesture(key.Item1, key.Item2);
        // Wraps the action in a Prism DelegateCommand, so the key does nothing while
        // CanExecuteCurrentCmd returns false.
        var BindCmd = new DelegateCommand(action, CanExecuteCurrentCmd);
        var hotKeyBinding = new KeyBinding(BindCmd, gesture);
        Application.Current.MainWindow.InputBindings.Add(hotKeyBinding);
    }

    /// <summary>
    /// 取消绑定主页面快捷键
    /// </summary>
    /// <param name="hotKeyTypes"></param>
    public static void UnRegisterMainHotHey(List<MivedorHotKeyType> hotKeyTypes)
    {
        // Returns early when there is no main window or no bindings at all, which skips the
        // database read.
        if (Application.Current.MainWindow == null) return;
        if (Application.Current.MainWindow.InputBindings.Count == 0) return;
        var eb = new EntityBaseDAL<pos_hotkey_new>();
        // Loads every hotkey row and keeps those whose type is in hotKeyTypes. The list must not
        // be null.
        var lst = eb.GetAll().Where(p => hotKeyTypes.Contains((MivedorHotKeyType)p.hotkeyType)).ToList();
        foreach (var item in lst)
        {
            // For each row only the first binding with the same key and modifiers is removed. A
            // type bound twice therefore needs two calls to clear.
            var kb = Application.Current.MainWindow.InputBindings.OfType<KeyBinding>()
        .FirstOrDefault(kb => (int)kb.Key == item.keyValue && (int)kb.Modifiers == item.modifiers);
            if (kb != null)
            {
                Application.Current.MainWindow.InputBindings.Remove(kb);
            }
        }
    }
}
