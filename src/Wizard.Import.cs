/*
 * Imports the rows of a loaded sheet into one Subiekt document. The target is either a SuDokument,
 * built by UtworzDokument or taken from przygotowanyDokument, or an inventory document from
 * InwentaryzacjaManager. Each row of dTable is matched to a goods card by the key chosen in
 * comboBoxRozpoznajTw, with dataGridView1 row i naming the field held in sheet column i. A card
 * that is not found is added automatically, opened for manual entry, turned into a one-off service
 * or skipped, as comboBoxGdyBrakTw says. Each row's outcome goes to importProgressChanged as a
 * WiadomoscDoBG, and after the loop importCompleted runs before the document is saved or shown.
 */
using ADODB;
using Subiekt_excel_import.Properties;
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GenericParsing;
using InsERT;

namespace Subiekt_excel_import
{
  public partial class Wizard : Form
  {
    /// <summary>
    /// Reads the wizard settings once, builds or takes the document, then handles rows in order. A
    /// failing row is reported and the loop goes on to the next one. The document is recalculated,
    /// saved or shown only once, after every row has been handled.
    /// </summary>
    private void importuj()
    {
      // The list form from an earlier run is disposed and cleared, and any error while disposing
      // is ignored, so a fresh CheckListForm is created below on every run.
      try
      {
        if (this.checkFrom != null)
        {
          this.checkFrom.Dispose();
          this.checkFrom = (CheckListForm) null;
        }
      }
      catch (Exception ex)
      {
      }
      this.checkFrom = new CheckListForm();
      // Copies the chosen identification option into kluczUpdatu; each value equals the text shown
      // in the combo box. A selection matching none of them leaves kluczUpdatu unchanged, and a
      // value the switch below does not know fails every row in its default branch.
      if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "Symbol"))
        this.kluczUpdatu = "Symbol";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "Symbol Dostawcy"))
        this.kluczUpdatu = "Symbol Dostawcy";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "Nazwa"))
        this.kluczUpdatu = "Nazwa";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "Kod Kreskowy"))
        this.kluczUpdatu = "Kod Kreskowy";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PLU"))
        this.kluczUpdatu = "PLU";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW1"))
        this.kluczUpdatu = "PW1";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW2"))
        this.kluczUpdatu = "PW2";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW3"))
        this.kluczUpdatu = "PW3";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW4"))
        this.kluczUpdatu = "PW4";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW5"))
        this.kluczUpdatu = "PW5";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW6"))
        this.kluczUpdatu = "PW6";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW7"))
        this.kluczUpdatu = "PW7";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW8"))
        this.kluczUpdatu = "PW8";
      else if (this.comboBoxRozpoznajTw.SelectedItem.Equals((object) "PW dowolne"))
        this.kluczUpdatu = "PW dowolne";
      this.zablokujInterfejs();
      // The warehouse is set on the Subiekt session before the document is created or taken below;
      // with nothing selected the session keeps its current warehouse. The selected value must be
      // an int for the cast to work.
      if (this.comboBoxMagazyn.SelectedValue != null)
        this.sub.MagazynId = (object) (int) this.comboBoxMagazyn.SelectedValue;
      // The inventory type fills iwDoc, and the other paths fill sbDoc through UtworzDokument or
      // the prepared document. From here on, sbDoc != null picks the document branch, and
      // otherwise iwDoc is used.
      SuDokument sbDoc = (SuDokument) null;
      IWcDokument iwDoc = (IWcDokument) null;
      InwentaryzacjaManager inventorizationManager = this.sub.InwentaryzacjaManager;
      // A prepared document takes precedence over the document type combo box, so when
      // przygotowanyDokument is set no new document of either kind is created.
      if (this.przygotowanyDokument == null)
      {
        if (this.comboBoxTypDokumentu.Text == "(IW) Inwentaryzacja")
        {
          // The inventory is created with the issue date passed as a short date string, and then
          // gets the full date value from the picker as well.
          iwDoc = inventorizationManager.Dodaj(this.dateTimePickerDataWystawienia.Value.ToShortDateString());
          iwDoc.DataWystawienia = (object) this.dateTimePickerDataWystawienia.Value;
        }
        else
          this.UtworzDokument(ref sbDoc);
      }
      else
        sbDoc = this.przygotowanyDokument;
      // The header settings below apply only to a SuDokument; an inventory document gets none of
      // them, neither contractor, dates, currency nor price basis.
      if (sbDoc != null)
      {
        // Automatic recalculation stays off for the whole row loop and is turned back on after a
        // single Przelicz call at the end, so positions are not recalculated one by one.
        sbDoc.AutoPrzeliczanie = false;
        // Linked assortment is left out of the document unless the user ticked the option to add
        // it.
        sbDoc.PominAsortymentPowiazany = !this.checkBoxDodawajPowiazane.Checked;
        // Index 0 sets neither flag, so the document keeps the price basis it was created with;
        // index 1 selects net prices and index 2 gross prices.
        if (this.comboBoxCenyLiczoneOd.SelectedIndex == 1)
          sbDoc.LiczonyOdCenNetto = (object) true;
        else if (this.comboBoxCenyLiczoneOd.SelectedIndex == 2)
          sbDoc.LiczonyOdCenBrutto = (object) true;
        // Green text in the contractor box is the condition for loading a contractor by that text;
        // any other colour leaves the document's contractor as it was created.
        if (this.khTextBox.ForeColor == Color.Green)
        {
          Kontrahent kontrahent = this.sub.KontrahenciManager.Wczytaj((object) this.khTextBox.Text);
          // The same contractor becomes both buyer and recipient, and the loaded contractor object
          // is closed once its identifier has been copied.
          sbDoc.KontrahentId = kontrahent.Identyfikator;
          sbDoc.OdbiorcaId = sbDoc.KontrahentId;
          kontrahent.Zamknij();
        }
        // Issue and receipt dates both take the issue date picker, while the three dates below
        // take the warehouse date picker.
        sbDoc.DataWystawienia = (object) this.dateTimePickerDataWystawienia.Value;
        sbDoc.DataOtrzymania = (object) this.dateTimePickerDataWystawienia.Value;
        // Each of these three assignments has its own empty catch, so a date the chosen document
        // type refuses is skipped without stopping the other two.
        try
        {
          sbDoc.DataMagazynowa = (object) this.dateTimePickerDataMagazynowa.Value;
        }
        catch
        {
        }
        try
        {
          sbDoc.DataSprzedazy = (object) this.dateTimePickerDataMagazynowa.Value;
        }
        catch
        {
        }
        try
        {
          sbDoc.DataZakonczeniaDostawy = (object) this.dateTimePickerDataMagazynowa.Value;
        }
        catch
        {
        }
        // An empty box keeps the document's own original number.
        if (this.nrDokTextBox.Text != "")
          sbDoc.NumerOryginalny = this.nrDokTextBox.Text;
        // Choosing Wycofaj sets the document status to false; any other choice leaves the status
        // as created.
        if (this.comboBoxSkutekMag.Text == "Wycofaj")
          sbDoc.StatusDokumentu = (object) false;
        // The transaction type is applied only while its combo box is enabled, and its selected
        // value must then be an int.
        if (this.comboBoxRodzajTransakcji.Enabled)
          sbDoc.TransakcjaRodzajOperacjiVat = (object) (int) this.comboBoxRodzajTransakcji.SelectedValue;
        if (this.comboBoxWaluta.SelectedValue != null)
        {
          // The currency symbol is trimmed and upper-cased before use, so " eur" is stored as
          // "EUR".
          string symbol = this.comboBoxWaluta.SelectedValue.ToString()?.Trim()?.ToUpper();
          sbDoc.WalutaSymbol = symbol;
          try
          {
            // PLN needs no exchange rate. For any other currency, a failure to fetch the rate is
            // shown to the user, and the import still goes on with the symbol already set.
            if (symbol != "PLN")
              sbDoc.PobierzKursWalutyWgParametrow();
          }
          catch (Exception ex)
          {
            MessageBox.Show("Błąd podczas pobierania kursu waluty:\n\n" + ex.Message, "Błąd ustawiania kursu", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
      // towar is declared outside the loop so that the row's catch block can close a card loaded
      // before the failure.
      Towar towar = (Towar) null;
      for (int iterator = 0; iterator < this.dTable.Rows.Count; ++iterator)
      {
        // Demo mode handles rows 0 to 4 only, that is the first five rows.
        if (this.demo && iterator >= 5)
          break;
        // typ starts true and is set to false only when the row's card was not found. nazwaTw
        // holds the row's label for the report, and wiadomosc collects its warnings.
        WiadomoscDoBG message = new WiadomoscDoBG();
        message.typ = true;
        towar = (Towar) null;
        // -1 means the column was not mapped or its cell holds no number, so the value is not
        // applied later.
        // Every later check uses "> -1", which lets a 0 price or value from the sheet still be
        // written to the position.
        double cenaNetto = -1.0;
        double cenaBrutto = -1.0;
        // Default quantity comes from the numeric field through a string round trip in the current
        // culture, so 2.5 stays 2.5 here.
        double ilosc = double.Parse(this.numericUpDownIlosc.Value.ToString());
        // With no Rabat column, the position's discount is set to 0.
        double rabat = 0.0;
        string jmPozycji = "";
        string opis = "";
        string kodDostawy = "";
        string terminWaznosci = "";
        double wartoscNettoPrzedRabatem = -1.0;
        double wartoscNettoPoRabacie = -1.0;
        double wartoscBruttoPrzedRabatem = -1.0;
        double wartoscBruttoPoRabacie = -1.0;
        // The 23 rate is the fallback VAT. czyVat records whether the sheet has a Vat column,
        // which decides whether the rate reaches the card update and the position.
        StawkaVAT stawkaVat = this.ZnajdzStawke("23");
        bool czyVat = false;
        try
        {
          // In numeric cells, both "." and "," are replaced with this separator before parsing. In
          // a culture using ",", the cell "12.50 zł" becomes "12,50" and parses as 12.5.
          string currencyDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
          
          int index1;
          // First pass: find the card by the key field. In every case, the grid row with the same
          // index as a sheet column names that column's field, and the first column mapped to the
          // key ends the search.
          switch (this.kluczUpdatu)
          {
            // The symbol is cut to 20 characters and looked up through towaryManager; a symbol
            // with no card leaves towar null for the missing-item policy below.
            case "Symbol":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "Symbol"))
                {
                  string symbol = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (symbol != "")
                  {
                    symbol = symbol.Length > 20 ? symbol.Substring(0, 20) : symbol;
                    message.nazwaTw = symbol;
                    if (this.towaryManager.Istnieje(symbol))
                      towar = this.towaryManager.Wczytaj(symbol);
                    break;
                  }
                  // An empty symbol fails the row unless cards are being entered by hand, in which
                  // case the row goes on with towar null.
                  if (this.comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                    throw new SystemException("Puste pole symbol; ");
                  break;
                }
              }
              break;
            // The barcode goes to the same Istnieje/Wczytaj pair as the symbol, without
            // truncation, and an empty value follows the same rule as an empty symbol.
            case "Kod Kreskowy":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "Kod Kreskowy"))
                {
                  string symbol = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (symbol != "")
                  {
                    message.nazwaTw = symbol;
                    if (this.towaryManager.Istnieje(symbol))
                      towar = this.towaryManager.Wczytaj(symbol);
                    break;
                  }
                  if (this.comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                    throw new SystemException("Puste pole Kod Kreskowy; ");
                  break;
                }
              }
              break;
            // Unlike Symbol, an empty supplier symbol always fails the row, whatever the
            // missing-item policy. The value is cut to 20 characters before the query.
            case "Symbol Dostawcy":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "Symbol Dostawcy"))
                {
                  string symbol = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(symbol))
                    throw new Exception("Błąd wyszukiwania - Puste pole Symbol Dostawcy");
                  symbol = symbol.Length > 20 ? symbol.Substring(0, 20) : symbol;
                  message.nazwaTw = symbol;
                  Recordset recordset1 = new Recordset();
                  // Single quotes are doubled so the value stays one SQL string literal, and only
                  // cards with tw_Zablokowany=0 are considered.
                  string csql1 = "SELECT tw_Id FROM tw__Towar WHERE tw_DostSymbol = '" + symbol.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  // Each lookup recordset is opened on subConn with a client-side, forward-only,
                  // read-only cursor and closed once all ids have been read.
                  recordset1.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset1.Open((object) csql1, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  // When the query returns several rows, the last one read is kept and the earlier
                  // ones are closed, but more than one match throws below so the row is skipped.
                  // No match leaves towar null, and the missing-item policy decides what happens
                  // next.
                  while (!recordset1.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset1.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset1.MoveNext();
                  }
                  recordset1.Close();
                  // Two or more matches fail the row with their count; for example, three cards
                  // sharing one supplier symbol put "(3)" in the message.
                  if (num > 1)
                    throw new SystemException("Istnieje kilka towarów (" + num.ToString() + ") o takim samym symbolu dostawcy (" + symbol + ")");
                  break;
                }
              }
              break;
            // The name is cut to 50 characters before the exact-match query, so a longer sheet
            // name is compared by its first 50 characters only.
            case "Nazwa":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "Nazwa"))
                {
                  string csql2 = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(csql2))
                    throw new Exception("Błąd wyszukiwania - Puste pole Nazwa");
                  string str = csql2.Length > 50 ? csql2.Substring(0, 50) : csql2;
                  message.nazwaTw = str;
                  Recordset recordset2 = new Recordset();
                  string csql2_1 = "SELECT tw_Id FROM tw__Towar WHERE tw_Nazwa = '" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset2.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset2.Open((object) csql2_1, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset2.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset2.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset2.MoveNext();
                  }
                  recordset2.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje kilka towarów (" + num.ToString() + ") o nazwie: " + str);
                  break;
                }
              }
              break;
            // PLU must parse as an int, and only the parsed number goes into the query. For
            // example, "0012" becomes tw_PLU=12.
            case "PLU":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PLU"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PLU");
                  message.nazwaTw = str;
                  int pluSzukane;
                  if (!int.TryParse(str, out pluSzukane))
                    throw new Exception("Błąd wyszukiwania - Błędne pole PLU");
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_PLU=" + pluSzukane.ToString() + " AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje kilka towarów (" + num.ToString() + ") z nr PLU: " + str);
                  break;
                }
              }
              break;
            // PW1 to PW8 each compare the cell with one own field, tw_Pole1 to tw_Pole8. An empty
            // cell always fails the row, and two matching cards fail it too.
            case "PW1":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW1"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW1");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole1='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW1: " + str);
                  break;
                }
              }
              break;
            case "PW2":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW2"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW2");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole2='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW2: " + str);
                  break;
                }
              }
              break;
            case "PW3":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW3"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW3");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole3='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW3: " + str);
                  break;
                }
              }
              break;
            case "PW4":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW4"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW4");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole4='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW4: " + str);
                  break;
                }
              }
              break;
            case "PW5":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW5"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW5");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole5='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW5: " + str);
                  break;
                }
              }
              break;
            case "PW6":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW6"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW6");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole6='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW6: " + str);
                  break;
                }
              }
              break;
            case "PW7":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW7"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW7");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole7='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW7: " + str);
                  break;
                }
              }
              break;
            case "PW8":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW8"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW8");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole8='" + str.Replace("'", "''") + "' AND tw_Zablokowany=0";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości PW8: " + str);
                  break;
                }
              }
              break;
            // The value is compared with all eight own fields at once. A card counts once even
            // when several of its fields match, while two different cards fail the row.
            case "PW dowolne":
              for (index1 = 0; index1 < this.dTable.Columns.Count; ++index1)
              {
                if (this.dataGridView1.Rows[index1].Cells[1].Value.ToString().Equals((object) "PW dowolne"))
                {
                  string str = this.dTable.Rows[iterator].ItemArray[index1].ToString();
                  if (string.IsNullOrEmpty(str))
                    throw new Exception("Błąd wyszukiwania - Puste pole PW dowolne");
                  message.nazwaTw = str;
                  Recordset recordset = new Recordset();
                  string csql2 = "SELECT tw_Id FROM tw__Towar WHERE tw_Zablokowany=0 AND (tw_Pole1='" + str.Replace("'", "''") + "' OR tw_Pole2='" + str.Replace("'", "''") + "' OR tw_Pole3='" + str.Replace("'", "''") + "' OR tw_Pole4='" + str.Replace("'", "''") + "' OR tw_Pole5='" + str.Replace("'", "''") + "' OR  tw_Pole6='" + str.Replace("'", "''") + "' OR  tw_Pole7='" + str.Replace("'", "''") + "' OR  tw_Pole8='" + str.Replace("'", "''") + "')";
                  recordset.CursorLocation = CursorLocationEnum.adUseClient;
                  recordset.Open((object) csql2, (object) this.subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
                  int num = 0;
                  while (!recordset.EOF)
                  {
                    Towar towar1 = this.towaryManager.Wczytaj(recordset.Fields["tw_Id"].Value);
                    towar?.Zamknij();
                    towar = towar1;
                    ++num;
                    recordset.MoveNext();
                  }
                  recordset.Close();
                  if (num > 1)
                    throw new SystemException("Istnieje " + num.ToString() + " towarów o takiej wartości Pola Własnego zwykłego: " + str);
                  break;
                }
              }
              break;
            // Any other key fails every row with the same message, before any price or quantity
            // cell is read.
            default:
              message.wiadomosc += "Nie znaleziono klucza według, którego ma być wyszukiwany towar; ";
              throw new Exception(message.wiadomosc.ToString());
          }
          // Second pass: read prices, quantity, discount and position text from every mapped
          // column. A bad number adds a warning and keeps its -1 marker or default, so the row
          // still goes on.
          try
          {
            for (int index2 = 0; index2 < this.dTable.Columns.Count; ++index2)
            {
              if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Cena netto"))
              {
                // Currency text is stripped: "PLN" is removed before lower-casing, then "zl", "zł"
                // and spaces after it, and both decimal marks become the culture separator.
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace("PLN", "").ToLower().Replace("zl", "").Replace("zł", "").Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Trim();
                // A value that parses is parsed again with the same culture, which gives the same
                // number.
                if (double.TryParse(wartosc, out cenaNetto))
                  cenaNetto = double.Parse(wartosc);
                else
                {
                  cenaNetto = -1.0;
                  message.wiadomosc += "Błąd pole cena netto; ";
                }
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Cena brutto"))
              {
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace("PLN", "").ToLower().Replace("zl", "").Replace("zł", "").Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Trim();
                if (double.TryParse(wartosc, out cenaBrutto))
                  cenaBrutto = double.Parse(wartosc);
                else
                {
                  cenaBrutto = -1.0;
                  message.wiadomosc += "Błąd pole cena brutto; ";
                }
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Ilość"))
              {
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Trim();
                // An empty quantity cell falls back to the numeric field, truncated to a whole
                // number. For example, 2.5 in the field gives 2 here, while rows without a
                // quantity column, or whose cell holds no number, use the untruncated value.
                if (this.dTable.Rows[iterator].ItemArray[index2].ToString() == "")
                {
                  ilosc = (int) this.numericUpDownIlosc.Value;
                }
                else
                {
                  if (double.TryParse(wartosc, out ilosc))
                    ilosc = double.Parse(wartosc);
                  else
                  {
                    ilosc = double.Parse(this.numericUpDownIlosc.Value.ToString());
                    message.wiadomosc += "Błąd pole Ilość; ";
                  }
                }
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Rabat"))
              {
                // "%" is removed, and a value below 1 is taken as a fraction and turned into
                // percent. So 0.15 and "15%" both give 15, while 0.5 gives 50. A failed parse
                // leaves rabat at 0, because TryParse writes 0 to its out argument.
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Replace("%", "").Trim();
                if (double.TryParse(wartosc, out rabat))
                {
                  rabat = double.Parse(wartosc);
                  if (rabat < 1.0)
                    rabat *= 100.0;
                }
                else
                  message.wiadomosc += "Błąd pole Rabat; ";
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "JednostkaMiary"))
                jmPozycji = this.dTable.Rows[iterator].ItemArray[index2].ToString();
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Opis pozycji"))
              {
                // The description is trimmed and cut to 255 characters; one-off services cut it
                // further, to 183, below.
                string str = this.dTable.Rows[iterator].ItemArray[index2].ToString();
                string s = str.Trim();
                opis = s.Length > 255 ? s.Substring(0, 255) : s;
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Kod Dostawy"))
                kodDostawy = this.dTable.Rows[iterator].ItemArray[index2].ToString();
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Termin ważności"))
                terminWaznosci = this.dTable.Rows[iterator].ItemArray[index2].ToString();
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Wartość netto przed rabatem"))
              {
                // The four value columns use the same cleaning as the prices and keep -1 when
                // missing or unreadable, so they are then not written.
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace("PLN", "").ToLower().Replace("zl", "").Replace("zł", "").Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Trim();
                if (double.TryParse(wartosc, out wartoscNettoPrzedRabatem))
                  wartoscNettoPrzedRabatem = double.Parse(wartosc);
                else
                {
                  wartoscNettoPrzedRabatem = -1.0;
                  message.wiadomosc += "Błąd pola Wartość netto przed rabatem; ";
                }
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Wartość netto po rabacie"))
              {
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace("PLN", "").ToLower().Replace("zl", "").Replace("zł", "").Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Trim();
                if (double.TryParse(wartosc, out wartoscNettoPoRabacie))
                  wartoscNettoPoRabacie = double.Parse(wartosc);
                else
                {
                  wartoscNettoPoRabacie = -1.0;
                  message.wiadomosc += "Błąd pola Wartość netto po rabacie; ";
                }
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Wartość brutto przed rabatem"))
              {
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace("PLN", "").ToLower().Replace("zl", "").Replace("zł", "").Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Trim();
                if (double.TryParse(wartosc, out wartoscBruttoPrzedRabatem))
                  wartoscBruttoPrzedRabatem = double.Parse(wartosc);
                else
                {
                  wartoscBruttoPrzedRabatem = -1.0;
                  message.wiadomosc += "Błąd pola Wartość brutto przed rabatem; ";
                }
              }
              else if (this.dataGridView1.Rows[index2].Cells[1].Value.ToString().Equals((object) "Wartość brutto po rabacie"))
              {
                string wartosc = this.dTable.Rows[iterator].ItemArray[index2].ToString().Trim().Replace("PLN", "").ToLower().Replace("zl", "").Replace("zł", "").Replace(" ", "")
                  .Replace(".", currencyDecimalSeparator).Replace(",", currencyDecimalSeparator).Trim();
                if (double.TryParse(wartosc, out wartoscBruttoPoRabacie))
                  wartoscBruttoPoRabacie = double.Parse(wartosc);
                else
                {
                  wartoscBruttoPoRabacie = -1.0;
                  message.wiadomosc += "Błąd pola Wartość brutto po rabacie; ";
                }
              }
            }
          }
          catch (Exception ex)
          {
            // Only the message text is carried on, which is all the row's catch block reports.
            throw new Exception(ex.Message);
          }
          // Third pass: collect the card data used to add or update a card, namely symbol,
          // supplier symbol, name, VAT, unit, barcode, PLU and GTU.
          bool uslugaJednorazowa = false;
          int index3 = 0;
          string symbolTowaru = "";
          string symbolDostawcy = "";
          string nazwaTowaru = "";
          string jednostkaMiary = (string) null;
          string ean = "";
          int plu = -1;
          string gtu = (string) null;
          try
          {
            for (; index3 < this.dTable.Columns.Count; ++index3)
            {
              if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "Symbol"))
              {
                symbolTowaru = this.dTable.Rows[iterator].ItemArray[index3].ToString();
                // The empty-symbol and empty-name checks apply whatever the identification key is,
                // unless cards are being entered by hand.
                if (symbolTowaru == "" && this.comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                  throw new SystemException("Puste pole symbol; ");
              }
              else if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "Symbol Dostawcy"))
              {
                symbolDostawcy = this.dTable.Rows[iterator].ItemArray[index3]?.ToString()?.Trim();
              }
              else if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "Nazwa"))
              {
                nazwaTowaru = this.dTable.Rows[iterator].ItemArray[index3]?.ToString()?.Trim();
                if (nazwaTowaru == "" && this.comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                  throw new SystemException("Puste pole nazwa; ");
              }
              else if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "Vat"))
              {
                // An empty VAT cell falls back to the 23 rate with a warning. A rate ZnajdzStawke
                // cannot find becomes a new StawkaVAT object and a warning, and only a rate with a
                // positive ID later reaches the position.
                czyVat = true;
                string key = this.dTable.Rows[iterator].ItemArray[index3]?.ToString()?.Trim();
                if (string.IsNullOrWhiteSpace(key))
                {
                  key = "23";
                  message.wiadomosc += "Puste pole Vat - zostanie przypisana domyślna stawka; ";
                }
                stawkaVat = this.ZnajdzStawke(key);
                if (stawkaVat == null)
                {
                  stawkaVat = new StawkaVAT();
                  message.wiadomosc = message.wiadomosc + "Nie znaleziono stawki VAT \"" + key + "\"";
                }
              }
              else if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "JednostkaMiary"))
              {
                // The card's unit defaults to "szt." when blank, whereas the position's unit
                // jmPozycji stays blank and is then not set on the position.
                jednostkaMiary = this.dTable.Rows[iterator].ItemArray[index3]?.ToString()?.Trim();
                if (string.IsNullOrWhiteSpace(jednostkaMiary))
                {
                  message.wiadomosc += "Puste pole JednostkaMiary - przypisana zostanie domyślna; ";
                  jednostkaMiary = "szt.";
                }
              }
              else if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "Kod Kreskowy"))
              {
                ean = this.dTable.Rows[iterator].ItemArray[index3]?.ToString()?.Trim();
                if (string.IsNullOrWhiteSpace(ean))
                  message.wiadomosc += "Puste pole Kod Kreskowy; ";
              }
              else if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "PLU") && !int.TryParse(this.dTable.Rows[iterator].ItemArray[index3]?.ToString()?.Trim(), out plu))
                message.wiadomosc += "Błędne pole PLU; ";
              // GTU is tested in its own if, after the chain above. A PLU cell that is not an int
              // makes TryParse write 0 to plu, and in the manual branch below only a PLU above 0
              // is applied.
              if (this.dataGridView1.Rows[index3].Cells[1].Value.ToString().Equals((object) "GTU"))
              {
                gtu = this.dTable.Rows[iterator].ItemArray[index3]?.ToString()?.Trim();
                if (string.IsNullOrWhiteSpace(gtu))
                  message.wiadomosc += "Puste pole GTU; ";
              }
            }
            // A missing card is handled by the comboBoxGdyBrakTw policy, while a found card is
            // updated only when checkBoxAktualizuj is ticked.
            if (towar == null)
            {
              if (this.comboBoxGdyBrakTw.Text == "Dodaj automatycznie")
              {
                try
                {
                  // dodajTowar gets the fallback VAT rate even when the sheet has no Vat column,
                  // and the net price, which may still be -1.
                  towar = this.dodajTowar(symbolTowaru, nazwaTowaru, symbolDostawcy, stawkaVat, cenaNetto, jednostkaMiary, ean, true, plu, gtu);
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas dodawania towaru: " + ex.Message);
                }
              }
              else if (this.comboBoxGdyBrakTw.Text == "Dodaj ręcznie")
              {
                // Manual entry needs at least one of symbol, name, barcode or supplier symbol;
                // otherwise the row fails without opening a window.
                if (!string.IsNullOrWhiteSpace(symbolTowaru) || !string.IsNullOrWhiteSpace(nazwaTowaru) || !string.IsNullOrWhiteSpace(ean) || !string.IsNullOrWhiteSpace(symbolDostawcy))
                {
                  try
                  {
                    // Each field is set in its own try, so a value the card refuses leaves the
                    // others in place before the window opens. Symbol and name are cut to 20 and
                    // 50 characters.
                    towar = this.towaryManager.DodajTowar();
                    try
                    {
                      towar.Symbol = symbolTowaru.Length <= 20 ? symbolTowaru : symbolTowaru.Substring(0, 20);
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      towar.SymbolUDostawcy = symbolDostawcy;
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      towar.Nazwa = nazwaTowaru.Length <= 50 ? nazwaTowaru : nazwaTowaru.Substring(0, 50);
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      towar.SprzedazVatId = (object) stawkaVat.ID;
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      towar.CenaKartotekowa = cenaNetto;
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      towar.SprzedazJm = jednostkaMiary;
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      if (!string.IsNullOrWhiteSpace(ean))
                        towar.KodyKreskowe.Podstawowy = ean;
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      if (plu > 0)
                        towar.PLU = (object) plu;
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                      if (!string.IsNullOrWhiteSpace(gtu))
                      {
                        OznaczenieTowJpkVatEnum? jpkVat = this.ZnajdzGTU(gtu);
                        if (jpkVat.HasValue)
                          towar.OznaczenieJpkVat = jpkVat.Value;
                      }
                    }
                    catch (Exception ex)
                    {
                    }
                    // Wyswietl(false) opens the new card in Subiekt for the user to finish.
                    // Whether the row then goes on depends on the identifier check after this
                    // block.
                    towar.Wyswietl(false);
                  }
                  catch (Exception ex)
                  {
                    // Errors while preparing the card are shown in a dialog instead of failing the
                    // row at once; the identifier check below then decides the row.
                    MessageBox.Show("Błąd podczas przygotowywania okna Subiekta:\n" + ex.Message, "Błąd okna Subiekt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  }
                }
                else
                  throw new Exception("Nie wyświetlono okna dodawania - wszystkie pola towaru są puste");
              }
              else if (this.comboBoxGdyBrakTw.Text == "Dodaj jako usługę jednorazową")
                uslugaJednorazowa = true;
              else
                throw new SystemException("Brak takiego towar - pominięto; ");
              // typ false marks a row whose card was not found, even when a card was added for it
              // or it became a one-off service.
              message.typ = false;
            }
            else if (this.checkBoxAktualizuj.Checked)
            {
              try
              {
                // The rate goes to aktualizujTowar only when the sheet has a Vat column; otherwise
                // null is passed in its place.
                if (czyVat)
                  towar = this.aktualizujTowar(towar, symbolTowaru, nazwaTowaru, symbolDostawcy, stawkaVat, cenaNetto, jednostkaMiary, ean, gtu, true);
                else
                  towar = this.aktualizujTowar(towar, symbolTowaru, nazwaTowaru, symbolDostawcy, null, cenaNetto, jednostkaMiary, ean, gtu, true);
              }
              catch (Exception ex)
              {
                throw new Exception("Błąd aktualizowania towaru: " + ex.Message);
              }
            }
          }
          catch (Exception ex)
          {
            throw new Exception(ex.Message);
          }
          // Apart from one-off services, a row goes on only with a card whose identifier is a
          // positive number, whether the card was found, added or opened for manual entry.
          if ((towar == null || DBNull.Value.Equals(towar.Identyfikator) || towar.Identyfikator < 1) && !uslugaJednorazowa)
            throw new Exception("Nie znaleziono lub nie dodano kartoteki");
          // The report label switches from the key value to the card's name, or to the sheet name
          // plus a suffix for a one-off service.
          message.nazwaTw = uslugaJednorazowa ? nazwaTowaru + " (usł. jedn.)" : towar.Nazwa;
          // With the option ticked, zero and negative quantities get a warning, no position is
          // added, and sukces is not set here.
          if (this.checkBoxPomijajZeroweIlosci.Checked && ilosc <= 0.0)
          {
            message.wiadomosc += "Pominięto - zerowa ilość";
          }
          else if (sbDoc != null)
          {
            if (!uslugaJednorazowa)
            {
              // The card becomes a document position, and the sheet unit, when given, replaces the
              // position's unit before the quantity is set.
              SuPozycja newElement = (SuPozycja) sbDoc.Pozycje.Dodaj(towar);
              if (!string.IsNullOrWhiteSpace(jmPozycji))
                newElement.Jm = jmPozycji;
              newElement.IloscJm = ilosc;
              // With excise adding on and a position subject to excise, the excise amount is added
              // to the sheet net price. For example, 10.00 plus 0.50 excise gives 10.50.
              if (cenaNetto > -1.0)
              {
                try
                {
                  if (this.DoliczajAkcyze && newElement.PodlegaAkcyzie)
                    newElement.CenaNettoPrzedRabatem = cenaNetto + (double) newElement.KwotaAkcyzy;
                  else
                    newElement.CenaNettoPrzedRabatem = cenaNetto;
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas ustawiania ceny netto: " + ex.Message);
                }
              }
              if (cenaBrutto > -1.0)
              {
                try
                {
                  // Gross is written after net, and a gross of 0 is skipped when a positive net
                  // was given. With net 10 and gross 0 only the net is set; with no net column and
                  // gross 0 the 0 is written.
                  if (cenaBrutto != 0.0 || cenaNetto <= 0.0)
                    newElement.CenaBruttoPrzedRabatem = cenaBrutto;
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas ustawiania ceny brutto: " + ex.Message);
                }
              }
              newElement.RabatProcent = rabat;
              newElement.Opis = opis;
              // The VAT rate is set only on a document created in this run, and only when the
              // sheet has a Vat column whose rate has a positive ID.
              if (this.przygotowanyDokument == null & czyVat && stawkaVat != null && stawkaVat.ID > 0)
              {
                try
                {
                  newElement.VatId = (object) stawkaVat.ID;
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas ustawiania stawki VAT: " + ex.Message);
                }
              }
              // For documents that take goods out of stock, the code must match an available
              // delivery with enough quantity left. Any failure here becomes a warning, and the
              // row is still marked as a success.
              if (!string.IsNullOrWhiteSpace(kodDostawy))
              {
                if (this.DokumentMagOut)
                {
                  try
                  {
                    SuDostawy suDostawy = newElement.PodajDostepneDostawy();
                    bool znalezionoDostawe = false;
                    foreach (SuDostawa dostawa in suDostawy.Dostawy)
                    {
                      if (dostawa.KodDostawy.ToString() == kodDostawy)
                      {
                        znalezionoDostawe = true;
                        // For example, a delivery with 3 left and a quantity of 5 is refused,
                        // while one with 5 left has all 5 assigned from that delivery.
                        if ((Decimal) dostawa.Pozostalo < (Decimal) ilosc)
                          throw new Exception("Dostawa o kodzie " + kodDostawy + " posiada tylko " + dostawa.Pozostalo + " ilości do zadysponowania");
                        newElement.Dysponuj(dostawa.DostawaId, ilosc);
                        break;
                      }
                    }
                    if (!znalezionoDostawe)
                      throw new Exception("Nie znaleziono dostępnej dyspozycji o kodzie dostawy: " + kodDostawy);
                  }
                  catch (Exception ex)
                  {
                    message.wiadomosc = message.wiadomosc + "Błąd podczas przypisywania Kodu Dostawy: " + ex.Message + ";";
                  }
                }
                else
                {
                  try
                  {
                    // Other documents take the delivery code directly, and a refusal is only a
                    // warning.
                    newElement.KodDostawy = kodDostawy;
                  }
                  catch (Exception ex)
                  {
                    message.wiadomosc += "Błąd podczas przypisywania Kodu Dostawy. Być może dla wybranego dokumentu nie można go wpisać;";
                  }
                }
              }
              if (terminWaznosci != "")
              {
                try
                {
                  DateTime result = new DateTime();
                  // The expiry date is parsed with the current culture, and an unreadable date
                  // becomes a warning rather than failing the row.
                  if (DateTime.TryParse(terminWaznosci, out result))
                    newElement.Termin = (object) result;
                  else
                    throw new Exception("Błąd podczas odczytu daty terminu ważności (" + terminWaznosci + ")");
                }
                catch (Exception ex)
                {
                  message.wiadomosc = message.wiadomosc + "Błąd podczas przypisywania Terminu dostawy:" + ex.Message + "\nSprawdź też czy dla wybranego dokumentu można go wpisać;";
                }
              }
              // The four values are written last, after price, discount and VAT, and any refusal
              // fails the row.
              if (wartoscNettoPrzedRabatem > -1.0)
              {
                try
                {
                  newElement.WartoscNettoPrzedRabatem = wartoscNettoPrzedRabatem;
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas ustawiania wartości netto przed rabatem: " + ex.Message);
                }
              }
              if (wartoscNettoPoRabacie > -1.0)
              {
                try
                {
                  newElement.WartoscNettoPoRabacie = wartoscNettoPoRabacie;
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas ustawiania wartości netto po rabacie: " + ex.Message);
                }
              }
              if (wartoscBruttoPrzedRabatem > -1.0)
              {
                try
                {
                  newElement.WartoscBruttoPrzedRabatem = wartoscBruttoPrzedRabatem;
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas ustawiania wartości brutto przed rabatem: " + ex.Message);
                }
              }
              if (wartoscBruttoPoRabacie > -1.0)
              {
                try
                {
                  newElement.WartoscBruttoPoRabacie = wartoscBruttoPoRabacie;
                }
                catch (Exception ex)
                {
                  throw new Exception("Błąd podczas ustawiania wartości brutto po rabacie: " + ex.Message);
                }
              }
              message.sukces = true;
            }
            else
            {
              try
              {
                // A one-off service has no card. Its name is cut to 50 characters and its
                // description to 183, and the sheet unit is used only when given.
                SuPozycja suPozycja = (SuPozycja) sbDoc.Pozycje.DodajUslugeJednorazowa();
                suPozycja.UslJednNazwa = nazwaTowaru.Length > 50 ? nazwaTowaru.Substring(0, 50) : nazwaTowaru;
                suPozycja.IloscJm = ilosc;
                if (cenaNetto > -1.0)
                  suPozycja.CenaNettoPrzedRabatem = cenaNetto;
                suPozycja.RabatProcent = rabat;
                suPozycja.Jm = jmPozycji != "" ? jmPozycji : suPozycja.Jm;
                suPozycja.Opis = opis.Length > 183 ? opis.Substring(0, 183) : opis;
                if (this.przygotowanyDokument == null & czyVat && stawkaVat != null && stawkaVat.ID > 0)
                  suPozycja.VatId = (object) stawkaVat.ID;
                if (wartoscNettoPrzedRabatem > -1.0)
                  suPozycja.WartoscNettoPrzedRabatem = wartoscNettoPrzedRabatem;
                if (wartoscNettoPoRabacie > -1.0)
                  suPozycja.WartoscNettoPoRabacie = wartoscNettoPoRabacie;
                if (wartoscBruttoPrzedRabatem > -1.0)
                  suPozycja.WartoscBruttoPrzedRabatem = wartoscBruttoPrzedRabatem;
                if (wartoscBruttoPoRabacie > -1.0)
                  suPozycja.WartoscBruttoPoRabacie = wartoscBruttoPoRabacie;
              }
              catch (Exception ex)
              {
                // Any failure while filling the service fails the row with this message.
                throw new Exception("Błąd podczas ustawiania wartości brutto po rabacie: " + ex.Message);
              }
              message.sukces = true;
            }
          }
          else
          {
            // An inventory position takes the card identifier, with the quantity as the counted
            // stock. The gross price follows the same 0 rule as on documents.
            IWcPozycja iwPosition = iwDoc.Pozycje.Dodaj(towar.Identyfikator);
            iwPosition.StanFaktyczny = ilosc;
            if (cenaNetto > -1.0)
              iwPosition.CenaNetto = cenaNetto;
            if (cenaBrutto > -1.0 && (cenaBrutto != 0.0 || cenaNetto <= 0.0))
              iwPosition.CenaBrutto = cenaBrutto;
            if (kodDostawy != "")
            {
              try
              {
                iwPosition.KodDostawy = kodDostawy;
              }
              catch
              {
                message.wiadomosc += "Błąd podczas przypisywania Kodu Dostawy. Być może dla wybranego dokumentu nie można go wpisać;";
              }
            }
            message.sukces = true;
          }
          // Progress is the share of rows before this one; for example, the fourth of ten rows
          // (iterator 3) reports 30.
          this.importProgressChanged(iterator * 100 / this.dTable.Rows.Count, message);
          try
          {
            // The card is closed once its position is in place, and errors while closing are
            // ignored.
            towar.Zamknij();
          }
          catch
          {
          }
        }
        catch (Exception ex)
        {
          // A card loaded before the row failed is closed as well.
          try
          {
            towar?.Zamknij();
          }
          catch
          {
          }
          // Failed rows are numbered from 1. The exception text, passed through
          // NadpiszErrorAccessDenied, replaces any warnings gathered so far for the row.
          message.nr = iterator + 1;
          // "(---)" is shown when the row failed before its key value was read.
          if (message.nazwaTw == null)
            message.nazwaTw = "(---)";
          string wiadomosc = this.NadpiszErrorAccessDenied(ex.Message);
          message.wiadomosc = wiadomosc;
          message.sukces = false;
          this.importProgressChanged(iterator * 100 / this.dTable.Rows.Count, message);
        }
      }
      // One recalculation covers all positions, after which automatic recalculation is turned back
      // on.
      if (sbDoc != null)
      {
        sbDoc.Przelicz();
        sbDoc.AutoPrzeliczanie = true;
      }
      // importCompleted runs before the document is shown or saved.
      this.importCompleted();
      // With preview chosen, Subiekt shows the document, and then it is closed with no Zapisz call
      // here; for a SuDokument the prepared document is cleared as well.
      if (this.checkBoxWyswietlPrzedZapisem.Checked)
      {
        if (sbDoc != null)
        {
          // The wizard's window state is saved and restored around the Subiekt window, so a
          // maximised wizard comes back maximised. Errors while closing are ignored.
          FormWindowState windowState = this.WindowState;
          this.WindowState = FormWindowState.Minimized;
          sbDoc.Wyswietl(false);
          this.WindowState = windowState;
          try
          {
            sbDoc.Zamknij();
            sbDoc = (SuDokument) null;
            this.UsunPrzygotowanyDok();
          }
          catch
          {
          }
        }
        else
        {
          FormWindowState windowState = this.WindowState;
          this.WindowState = FormWindowState.Minimized;
          iwDoc.Wyswietl(false);
          this.WindowState = windowState;
          try
          {
            iwDoc.Zamknij();
            iwDoc = (IWcDokument) null;
          }
          catch
          {
          }
        }
      }
      else
      {
        // Otherwise the document is saved and its full number is shown. The prepared document is
        // cleared only in the SuDokument branch.
        try
        {
          string numer = "";
          if (sbDoc != null)
          {
            sbDoc.Zapisz();
            numer = sbDoc.NumerPelny;
            sbDoc.Zamknij();
            this.UsunPrzygotowanyDok();
          }
          else
          {
            iwDoc.Zapisz();
            numer = iwDoc.NumerPelny;
            iwDoc.Zamknij();
          }
          MessageBox.Show("Dokument został zapisany.\nJego numer, to: " + numer, "Zapisano pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch
        {
          // A failed save falls back to the same preview path, so the user can check the document
          // in Subiekt.
          MessageBox.Show("Wysątpił błąd podczas zapisywania dokumentu. Zostanie on wyświetlony w celu weryfikacji.", "Błąd zapisu", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          if (sbDoc != null)
          {
            FormWindowState windowState = this.WindowState;
            this.WindowState = FormWindowState.Minimized;
            sbDoc.Wyswietl(false);
            this.WindowState = windowState;
            try
            {
              sbDoc.Zamknij();
              sbDoc = (SuDokument) null;
              this.UsunPrzygotowanyDok();
            }
            catch
            {
            }
          }
          else
          {
            FormWindowState windowState = this.WindowState;
            this.WindowState = FormWindowState.Minimized;
            iwDoc.Wyswietl(false);
            this.WindowState = windowState;
            try
            {
              iwDoc.Zamknij();
              iwDoc = (IWcDokument) null;
            }
            catch
            {
            }
          }
        }
      }
    }
  }
}
