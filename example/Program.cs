// The start: does the host's part for the add-ons' import filters, and no more.
// No argument: lists the filters with their IsVisible answer. "<FilterClass> <file>": runs one.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Soneta.Business;
using Soneta.Business.ImpExp;
using Soneta.Business.UI;
using Soneta.Core;
using Soneta.CRM;

CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("pl-PL");
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

var filtry = new[] { typeof(PriveTec.ImporterOptima.FileImportOptima), typeof(PriveTec.ImportWFMag._dodatek.FileImportWFMag) }
    .SelectMany(t => t.Assembly.GetTypes())
    .Where(t => t.IsSubclassOf(typeof(ImportFilter)) && !t.IsAbstract)
    .OrderBy(t => t.FullName)
    .ToList();
var login = new Login();

if (args.Length < 2)
{
    foreach (var t in filtry)
    {
        var isVisible = t.GetMethod("IsVisible", BindingFlags.Public | BindingFlags.Static);
        // IsVisible is found by name as a public static method and called with the config
        // session's empty context.
        var odp = isVisible == null ? "(no IsVisible)" : isVisible.Invoke(null, new object[] { login.ConfigSession.GetEmptyContext() }).ToString();
        Console.WriteLine($"{t.FullName}: IsVisible = {odp}");
    }
    return;
}

var typ = filtry.FirstOrDefault(t => t.Name == args[0] || t.FullName == args[0]) ?? throw new ArgumentException("No import filter " + args[0]);
using (var session = login.CreateSession(false, false, "example"))
{
    var filtr = (ImportFilter)Activator.CreateInstance(typ);
    filtr.Login = login;
    // Properties marked [Context] are filled: a Session-typed one gets the session, any other an
    // empty context of it.
    foreach (var p in typ.GetProperties().Where(p => p.GetCustomAttribute<ContextAttribute>() != null))
        p.SetValue(filtr, p.PropertyType == typeof(Session) ? session : session.GetEmptyContext());

    object wynik;
    try
    {
        wynik = filtr.CreateReader10();
        // Each question the filter returns is answered, and its Answer gives the next result until
        // that is no question; NamedStream gets the file from args[1], any other type is built
        // from the question's context.
        while (wynik is QueryContextInformation q)
        {
            object odpowiedz = q.Type == typeof(NamedStream)
                ? new NamedStream(Path.GetFileName(args[1]), File.ReadAllBytes(args[1]))
                : Activator.CreateInstance(q.Type, q.Context);
            wynik = q.Answer(odpowiedz);
        }
    }
    catch (Exception ex)
    {
        // Reflected calls wrap failures in TargetInvocationException, so its inner message is
        // printed.
        wynik = (ex as TargetInvocationException)?.InnerException?.Message ?? ex.Message;
    }
    Console.WriteLine("Wynik: " + (wynik is MessageBoxInformation m ? m.Text : wynik));
}

// Only rows the import saved appear here, since disposing the first session drops its unsaved
// rows.
using (var session = login.CreateSession(true, false, "wynik"))
{
    Console.WriteLine("Kontrahenci:");
    foreach (var k in CRMModule.GetInstance(session).Kontrahenci)
        Console.WriteLine("  " + k);
    Console.WriteLine("Dokumenty ewidencji VAT:");
    foreach (var d in CoreModule.GetInstance(session).DokEwidencja)
        Console.WriteLine("  " + d);
}
