#!/usr/bin/env python3
"""Stand-in for the shopping catalog service (product search and taxonomy), which is out of reach here.

It serves, on 127.0.0.1, the two requests that GlobalDef builds: .../product?... and .../taxonomy?...,
computing each answer from the query over its own catalog file, catalog.json beside it.
Usage: python3 catalog.py [port]   (default 8081)
"""
import json
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse
from xml.sax.saxutils import escape, quoteattr

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'catalog.json')) as f:
    CATALOG = json.load(f)
CATEGORIES = {c[0]: {'id': c[0], 'name': c[1], 'parent': c[2]} for c in CATALOG['categories']}
MERCHANTS = CATALOG['merchants']
BLANK_GIF = bytes.fromhex('47494638396101000100800000ffffff00000021f90401000000002c00000000010001000002024401003b')


def ident(text):
    """Ids in lower case and without the characters the site's paths use as separators."""
    return re.sub('[^a-z0-9]', '', text.lower())


def money(amount, tag):
    return '<%s integral="%d">$%.2f</%s>' % (tag, round(amount * 100), amount, tag)


def prices(item):
    return [offer[1] for offer in item['offers']]


def in_category(item, category_id):
    category = CATEGORIES[item['cat']]
    return category_id in (category['id'], category['parent'])


def matches(item, q):
    category = CATEGORIES[item['cat']]
    text = ' '.join([item['title'], item['desc'], category['name']]).lower()
    if not all(word in text for word in q.get('keyword', '').lower().split()):
        return False
    if 'categoryId' in q and not in_category(item, q['categoryId']):
        return False
    if 'merchantId' in q and q['merchantId'] not in [offer[0] for offer in item['offers']]:
        return False
    if 'minPrice' in q and min(prices(item)) < float(q['minPrice']):
        return False
    if 'maxPrice' in q and min(prices(item)) > float(q['maxPrice']):
        return False
    values = {ident(name): ident(value) for name, value in item['attrs'].items()}
    for pair in filter(None, q.get('attFilter', '').split(';')):
        name, _, value = pair.partition(':')
        if values.get(name) != value:
            return False
    return True


def images(base, item_id):
    return ''.join('<Image xsize="%d" ysize="%d">%simg/%s_%d.gif</Image>' % (size, size, base, item_id, size)
                   for size in (100, 160))


def offer_xml(base, item, offer, number):
    merchant = MERCHANTS[offer[0]]
    offer_id = '%s-%d' % (item['id'], number)
    return ('<Offer id="%s" merchantId="%s"><title>%s</title><description>%s</description><url>%s</url>'
            '<merchantName>%s</merchantName><merchantLogoUrl>%s</merchantLogoUrl><stock>%s</stock>'
            '<condition>%s</condition><Images>%s</Images>%s%s</Offer>') % (
        offer_id, offer[0], escape(item['title']), escape(item['desc']),
        escape('%srd?offerId=%s' % (base, offer_id)), escape(merchant[0]), escape(merchant[1]),
        escape(offer[3]), escape(offer[4]), images(base, offer_id), money(offer[1], 'price'),
        money(offer[2], 'shipAmount'))


def product_xml(base, item, with_offers):
    xml = ('<Product id="%s" categoryId="%s"><title>%s</title><description>%s</description>'
           '<manufacturer>%s</manufacturer><longDescription>%s</longDescription><Images>%s</Images>%s%s') % (
        item['id'], item['cat'], escape(item['title']), escape(item['desc']), escape(item['maker']),
        escape(item['long']), images(base, item['id']), money(min(prices(item)), 'minPrice'),
        money(max(prices(item)), 'maxPrice'))
    if with_offers:
        offers = sorted(enumerate(item['offers']), key=lambda o: o[1][1])
        xml += '<Offers includedResults="%d" totalResults="%d">%s</Offers>' % (
            len(offers), len(offers), ''.join(offer_xml(base, item, o, n) for n, o in offers))
    return xml + '</Product>'


def attributes_xml(items):
    names = {}
    for item in items:
        for name, value in item['attrs'].items():
            values = names.setdefault(name, {})
            values[value] = values.get(value, 0) + 1
    xml = ''
    for name in sorted(names):
        values = ''.join('<AttributeValue id="%s"><name>%s</name><count>%d</count></AttributeValue>' % (
            ident(value), escape(value), count) for value, count in sorted(names[name].items()))
        xml += '<Attribute id="%s"><name>%s</name><AttributeValues>%s</AttributeValues></Attribute>' % (
            ident(name), escape(name), values)
    return '<Attributes>%s</Attributes>' % xml if xml else ''


def product_answer(base, q):
    if 'productId' in q:
        items = [item for item in CATALOG['items'] if item['id'] == q['productId'] and not item.get('single')]
        found = items
        page = items
    else:
        found = [item for item in CATALOG['items'] if matches(item, q)]
        if q.get('sort') in ('price_asc', 'price_desc'):
            found.sort(key=lambda item: min(prices(item)), reverse=q['sort'] == 'price_desc')
        start = max(int(q.get('start', '1')), 1)
        page = found[start - 1:start - 1 + int(q.get('results', '20'))]
    if not page:
        return '<ProductResponse></ProductResponse>'
    every = [price for item in page for price in prices(item)]
    xml = '<ProductResponse><Products includedResults="%d" totalResults="%d">%s%s' % (
        len(page), len(found), money(min(every), 'minPrice'), money(max(every), 'maxPrice'))
    for item in page:
        if item.get('single'):
            xml += offer_xml(base, item, item['offers'][0], 0)
        else:
            xml += product_xml(base, item, 'productId' in q)
    xml += '</Products>'
    if q.get('showAttributes') == 'true' and 'productId' not in q:
        xml += attributes_xml(found)
    return xml + '</ProductResponse>'


def taxonomy_answer(q):
    children = sorted((c for c in CATEGORIES.values() if c['parent'] == q.get('categoryId')),
                      key=lambda c: c['name'])
    return '<Taxonomy><Categories>%s</Categories></Taxonomy>' % ''.join(
        '<Category id=%s><name>%s</name></Category>' % (quoteattr(c['id']), escape(c['name'])) for c in children)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = {key: values[0] for key, values in parse_qs(url.query).items()}
        base = 'http://%s/' % self.headers.get('Host', '127.0.0.1')
        page = url.path.rsplit('/', 1)[-1]
        if page == 'product':
            self.answer('text/xml', product_answer(base, q).encode())
        elif page == 'taxonomy':
            self.answer('text/xml', taxonomy_answer(q).encode())
        elif url.path.startswith('/img/'):
            self.answer('image/gif', BLANK_GIF)
        elif page == 'rd':
            self.answer('text/plain', ('Offer %s at the merchant' % q.get('offerId', '')).encode())
        else:
            self.send_error(404)

    def answer(self, content_type, body):
        self.send_response(200)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8081), Handler).serve_forever()
