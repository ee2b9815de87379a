-- Sample data of the replacement database.
INSERT INTO sl_Magazyn VALUES (1, 'MAG', 'Magazyn główny'), (2, 'HUR', 'Magazyn hurtowy');

INSERT INTO sl_Waluta VALUES
  (1, 'PLN', 'złoty polski', 1, 1.0000),
  (2, 'EUR', 'euro', 1, 4.2500),
  (3, 'USD', 'dolar amerykański', 0, 3.9500);

INSERT INTO sl_StawkaVAT VALUES
  (100, '23', '23%', 23.00), (101, '8', '8%', 8.00), (102, '5', '5%', 5.00),
  (103, '0', '0%', 0.00), (104, 'zw', 'zw', 0.00);

INSERT INTO tw_Parametr VALUES (1, 0);

INSERT INTO tw__Towar (tw_Id, tw_Symbol, tw_Nazwa, tw_DostSymbol, tw_PodstKodKresk, tw_PLU, tw_IdVatSp,
  tw_CenaKartotekowa, tw_JednMiary, tw_Zablokowany, tw_Akcyza, tw_KwotaAkcyzy,
  tw_Pole1, tw_Pole2, tw_Pole3, tw_Pole4, tw_Pole5, tw_Pole6, tw_Pole7, tw_Pole8) VALUES
  (1, 'MLEKO', 'Mleko 2% 1l', 'D-MLE', '5901234123457', 101, 102, 3.20, 'szt.', 0, 0, 0, 'P1-MLE', 'P2-MLE', 'P3-MLE', 'P4-MLE', 'P5-MLE', 'P6-MLE', 'P7-MLE', 'P8-MLE'),
  (2, 'CHLEB', 'Chleb pszenny', 'D-CHL', '5901234123464', 102, 102, 4.50, 'szt.', 0, 0, 0, 'P1-CHL', '', '', '', '', '', '', ''),
  (3, 'KAWA', 'Kawa mielona 250g', 'D-KAW', '5901234123471', 103, 100, 18.99, 'szt.', 0, 0, 0, '', 'P2-KAW', '', '', '', '', '', ''),
  (4, 'HERBATA', 'Herbata czarna 100g', 'D-HER', '5901234123488', 104, 100, 7.80, 'szt.', 0, 0, 0, '', '', 'P3-HER', '', '', '', '', ''),
  (5, 'CUKIER', 'Cukier biały 1kg', 'D-CUK', '5901234123495', 105, 102, 4.10, 'kg', 0, 0, 0, '', '', '', 'P4-CUK', '', '', '', ''),
  (6, 'PIWO', 'Piwo jasne 0,5l', 'D-PIW', '5901234123501', 106, 100, 3.90, 'szt.', 0, 1, 0.60, '', '', '', '', 'P5-PIW', '', '', ''),
  (7, 'STARY', 'Produkt wycofany', 'D-STA', '5901234123518', 107, 100, 1.00, 'szt.', 1, 0, 0, '', '', '', '', '', 'P6-STA', '', ''),
  (8, 'SOK', 'Sok jabłkowy 1l', 'D-SOK', '5901234123525', 108, 100, 5.60, 'szt.', 0, 0, 0, '', '', '', '', '', '', 'P7-SOK', ''),
  (9, 'WODA', 'Woda mineralna 1,5l', 'D-WOD', '5901234123532', 109, 100, 2.10, 'szt.', 0, 0, 0, '', '', '', '', '', '', '', 'P8-WOD'),
  (10, 'MAKARON', 'Makaron świderki 500g', 'D-MAK', '5901234123549', 110, 102, 6.30, 'szt.', 0, 0, 0, '', '', '', '', '', '', '', ''),
  (11, 'RYZ1', 'Ryż biały 1kg', 'D-RYZ', '5901234123556', 111, 102, 5.20, 'kg', 0, 0, 0, 'WSPOLNE', '', '', '', '', '', '', ''),
  (12, 'RYZ2', 'Ryż brązowy 1kg', 'D-RYZ', '5901234123563', 112, 102, 7.40, 'kg', 0, 0, 0, 'WSPOLNE', '', '', '', '', '', '', '');

INSERT INTO kh__Kontrahent VALUES
  (1, 'ODBIORCA', 'Sklep Spożywczy Sp. z o.o.'),
  (2, 'DOSTAWCA', 'Hurtownia Spożywcza S.A.');

INSERT INTO dw_Dostawa (dw_Id, dw_TowId, dw_MagId, dw_Kod, dw_Pozostalo) VALUES
  (1, 3, 1, 'DST-1', 10.0000),
  (2, 3, 1, 'DST-2', 2.0000);

INSERT INTO pd_Podmiot VALUES (1, 'Firma Demonstracyjna Sp. z o.o.', '123-456-32-18', 'Szef');
