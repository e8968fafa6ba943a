#!/usr/bin/env python3
"""Writes WPFContrib/test: the SQLite file the window reads, table SECDATA with 1234 made-up
rows shaped like the SEC's list of investment-company series and classes (one row per class).
The names, numbers and addresses are invented; a fixed seed makes every run write the same rows.
MainWindow reads columns 0 (ID), 1, 4 (Series_Name), 8, 9, 10, 11 and 12 by position, so the
column order matters. Run: python3 WPFContrib/make_test_db.py"""
import os, random, sqlite3

ROWS = 1234  # not a multiple of 250 or 198, so the last page and the last tile are short
rnd = random.Random(4)
families = ["Harborview", "Granite Peak", "Blue Heron", "Meridian Crest", "Tall Oak", "Silver Lake", "Northgate",
            "Cedar Ridge", "Lighthouse", "Summit Trail", "Copper Creek", "Westbrook", "Ironwood", "Bayfront"]
trusts = ["Investment Trust", "Funds", "Series Trust", "Mutual Funds Inc.", "Variable Insurance Trust"]
strategies = ["Short-Term Bond", "Intermediate Municipal", "Large Cap Growth", "Small Cap Value", "International Equity",
              "Global Real Estate", "Target Date 2045", "Balanced Income", "Ultra-Short Treasury", "Dividend Growth",
              "High Yield Bond", "Mid Cap Index", "Sustainable Equity", "Inflation-Protected Securities",
              "Emerging Markets Local Currency Debt Opportunities", "Tax-Managed International Small Company Value"]
classes = ["Class A", "Class C", "Institutional Class", "Investor Class", "Class R6"]
streets = ["Federal Street", "Park Avenue", "Wacker Drive", "Market Street", "Main Street", "Walnut Street", "Grand Boulevard"]
places = [("Boston", "MA", "02110"), ("New York", "NY", "10017"), ("Chicago", "IL", "60606"), ("Denver", "CO", "80202"),
          ("Kansas City", "MO", "64105"), ("Milwaukee", "WI", "53202"), ("Omaha", "NE", "68102"),
          ("San Francisco", "CA", "94105"), ("Philadelphia", "PA", "19103"), ("Columbus", "OH", "43215")]

path = os.path.join(os.path.dirname(os.path.abspath(__file__)), "test")
if os.path.exists(path):
    os.remove(path)
con = sqlite3.connect(path)
con.execute("""CREATE TABLE SECDATA (ID INTEGER PRIMARY KEY, Reporting_File_Number TEXT, CIK_Number TEXT,
    Entity_Name TEXT, Series_Name TEXT, Series_ID TEXT, Class_ID TEXT, Class_Name TEXT,
    Address_1 TEXT, Address_2 TEXT, City TEXT, State TEXT, Zip_Code TEXT)""")
rows, series_no, class_no = [], 1000, 5000
while len(rows) < ROWS:
    family, trust = rnd.choice(families), rnd.choice(trusts)
    file_no, cik = "811-%05d" % rnd.randint(1000, 24999), "%010d" % rnd.randint(700000, 1900000)
    city, state, zip_code = rnd.choice(places)
    address_1 = "%d %s" % (rnd.randint(1, 999), rnd.choice(streets))
    address_2 = rnd.choice(["", "Suite %d" % rnd.randint(100, 2900), "Floor %d" % rnd.randint(2, 40)])
    for strategy in rnd.sample(strategies, rnd.randint(2, 6)):
        series_no += 1
        for class_name in rnd.sample(classes, rnd.randint(1, 3)):
            class_no += 1
            rows.append((len(rows) + 1, file_no, cik, family + " " + trust, family + " " + strategy + " Fund",
                         "S%09d" % series_no, "C%09d" % class_no, class_name, address_1, address_2, city, state, zip_code))
con.executemany("INSERT INTO SECDATA VALUES (" + ", ".join("?" * 13) + ")", rows[:ROWS])
con.commit()
con.close()
print("wrote %d rows to %s" % (ROWS, path))
