/*
 * Collects the counters of one import run and turns them into a single message box for the user.
 * Contractor counters (Pracownicy, DuplicatesP, ErrorsP) sit beside the document counters, and
 * GetMessageBoxInformation reads them all once the run has filled them in.
 */
using Soneta.Business.UI;
using System;
using System.Collections.Generic;

namespace PriveTec.ImporterOptima.ImportO {

  public class ImportOptimaImportStat
    {
    public int Documents;
    public int Duplicates;
    public int Errors;
    public int Pracownicy;
    public int DuplicatesP;
    public int ErrorsP;
    public MessageBoxInformation GetMessageBoxInformation() {
      // The two summary lines are always present. The detail lines below are added only for
      // non-zero counters, in a fixed order, and are then joined with newlines.
      List<string> message = new() {
        string.Format(Pracownicy > 0 ? "Zaimportowano Podmiotów: {0}." : "Nie zaimportowano żadnych Podmiotów.", this.Pracownicy),
        string.Format(Documents > 0 ? "Zaimportowano Dokumentow: {0}." : "Nie zaimportowano żadnych dokumentów.", this.Documents)
      };
      if (Duplicates > 0)
        message.Add(string.Format(" - liczba duplikatów dokumentów: {0}", this.Duplicates));
      if (DuplicatesP > 0)
        message.Add(string.Format(" - liczba duplikatów Podmiotów: {0}", this.DuplicatesP));
      if (Errors > 0)
        message.Add(string.Format(" - liczba błędów importu Dokumenty: {0}", this.Errors));
      if (ErrorsP > 0)
        message.Add(string.Format(" - liczba błędów importu Podmioty: {0}", this.ErrorsP));
      if (Errors > 0 || ErrorsP > 0)
        message.Add(" - szczegóły w logu 'Import'");
      // Only the document counters choose the icon. Errors 1 with Documents 0 gives Error, and
      // Errors 2 with Documents 5 gives Warning. ErrorsP or DuplicatesP alone leave the type at
      // None.
      MessageBoxInformationType type = MessageBoxInformationType.None;
      if (Errors > 0 && Documents == 0)
        type = MessageBoxInformationType.Error;
      else if (Errors > 0 || Duplicates > 0)
        type = MessageBoxInformationType.Warning;
      return new MessageBoxInformation() {
        Text = string.Join(Environment.NewLine, message),
        Type = type,
        OKHandler = () => null
      };
    }
  }
}
